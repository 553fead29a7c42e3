/*
 * Obstacle that is removed only when the interacting player has an axe and is in the requested
 * form. The axe is checked first, so noAxe shows even in the wrong form. On success it shows
 * obstacleRemoved and destroys itself without using up the axe. The glow is child 0.
 */
using UnityEngine;
using UnityEngine.Events;

public class LargeObst : InteractableObjects
{
    public Monologue noAxe;
    public Monologue obstacleRemoved;

    public override void Interact(GameObject player)
    {
        // Reads the Inventory from the player argument, so the caller must pass an object that has
        // one.
        if (!player.GetComponent<Inventory>().containsCollectable(Collectable.collectableType.axe)) {  MonologueSystem.AddMonologue(noAxe); return; }
        if (requestedAnimal.formName != GameObject.FindGameObjectWithTag("Player").GetComponent<AnimalSelectionWheel>().activeForm.animalForm.formName) { MonologueSystem.AddMonologue(wrongAnimal); return; }

        MonologueSystem.AddMonologue(obstacleRemoved);

        Destroy(gameObject);
    }

    public override void RemoveGlow()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }

    public override void AddGlow()
    {
        transform.GetChild(0).gameObject.SetActive(true);
    }
}
