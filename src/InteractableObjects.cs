/*
 * Base for objects the player can use: Player calls Interact, which raises onInteract by default,
 * and subclasses override it to check requestedAnimal and show wrongAnimal. The glow hooks run
 * when a collider carrying Movement enters or leaves this trigger.
 */
using UnityEngine;
using UnityEngine.Events;

public class InteractableObjects : MonoBehaviour
{
    public UnityEvent onInteract;
    public AnimalForm requestedAnimal;
    public Monologue wrongAnimal;

    void Start()
    {
        
    }


    public virtual void Interact(GameObject player)
    {
        onInteract.Invoke();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<Movement>()) AddGlow();
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<Movement>()) RemoveGlow();
    }

    public virtual void AddGlow()
    {
        Debug.Log("Glowing " + gameObject);
    }

    public virtual void RemoveGlow()
    {
        Debug.Log("RemovedGlow " + gameObject);
    }
}
