/*
 * Tracks InteractableObjects whose triggers overlap the player. When the Interact button is
 * pressed it calls Interact on the nearest one, passing the player object. Entries are added on
 * trigger enter and removed on exit. The list is created in Start, which is why Update checks for
 * null.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    List<InteractableObjects> interactables;

    void Start()
    {
        
        interactables = new List<InteractableObjects>();
    }

    void Update()
    {
        if(interactables != null)
        {
            InteractableObjects closest = ClosestInteractable();
            if (Input.GetButtonDown("Interact")&&closest != null)
            {
                closest.Interact(gameObject);
            }
        }
    }

    InteractableObjects ClosestInteractable()
    {
        InteractableObjects closest = null;
        // Starting at infinity lets the first candidate win; on equal distance the earlier entry
        // is kept.
        float dist = float.PositiveInfinity;
        for(int i = 0; i < interactables.Count; i++)
        {
            float current = Vector2.Distance(gameObject.transform.position, interactables[i].transform.position);
            if (current < dist)
            {
                closest = interactables[i];
                dist = current;
            }
        }

        return closest;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.GetComponent<InteractableObjects>() != null)
        {
            // Each entering collider adds an entry, so an object with two colliders is listed
            // twice, and each exit removes one occurrence.
            interactables.Add(collision.GetComponent<InteractableObjects>());
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.GetComponent<InteractableObjects>() != null)
        {
            interactables.Remove(collision.GetComponent<InteractableObjects>());
        }
    }

}
