/*
 * Tree obstacle that falls over when the player interacts in the requested form, and shows
 * wrongAnimal otherwise. The fall runs once: it rotates to angle and stretches the y scale over
 * about two seconds, then pauses about two more. After that it fires onInteract through the base
 * class and shows fallingSuccessful. The glow is child 2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FallingTree : InteractableObjects
{
    bool animationStarted = false;
    public float angle;
    public float yscale;

    public override void Interact(GameObject player)
    {
        // Ignores the player argument and compares formName of the Player-tagged object's active
        // form with requestedAnimal.
        if (requestedAnimal.formName != GameObject.FindGameObjectWithTag("Player").GetComponent<AnimalSelectionWheel>().activeForm.animalForm.formName) { MonologueSystem.AddMonologue(wrongAnimal); return; }

        if (!animationStarted)
        {
            StartCoroutine(FallAnimation());
            animationStarted = true;
        }
    }

    public override void RemoveGlow()
    {
        transform.GetChild(2).gameObject.SetActive(false);
    }

    public override void AddGlow()
    {
        transform.GetChild(2).gameObject.SetActive(true);
    }

    public Monologue fallingSuccessful;

    public IEnumerator FallAnimation()
    {
        float time = 0;

        Quaternion startRot = transform.localRotation;
        Vector3 startScale = transform.localScale;
        while (time < 1)
        {
            if (time > 1) time = 1;
            float a = angle * (time);

            transform.localRotation = Quaternion.Euler(startRot.eulerAngles.x, startRot.eulerAngles.y, a);

            // y scale moves linearly from the fixed start value at time 0 to yscale at time 1.
            float scale = yscale - (yscale - 0.34684f) * (1-time);
            transform.localScale = new Vector3(transform.localScale.x, scale, transform.localScale.z);
            
            // Halving deltaTime makes each loop phase take about two seconds.
            time += Time.deltaTime/2;
            yield return null;
        }

        while(time < 2)
        {
            time += Time.deltaTime/2;
            yield return null;
        }

        // Passing null is fine here because the base Interact only invokes onInteract.
        base.Interact(null);
        MonologueSystem.AddMonologue(fallingSuccessful);

        yield return null;
    }
    
}
