/*
 * Starts a dialogue when a non-trigger collider with Movement enters, choosing the monologue whose
 * formName equals the active form's asset name, or defaultMonologue if none match. With oneShot it
 * waits until the dialogue ends and then destroys itself, so it won't fire again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonologueTrigger : MonoBehaviour
{
    public bool oneShot = true;

    public List<Monologue> monologues;
    public Monologue defaultMonologue;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Trigger colliders are ignored so only a solid body collider starts the dialogue.
        if (collision.isTrigger) return;
        if (collision.GetComponent<Movement>() != null)
        {
            string formName = collision.GetComponent<AnimalSelectionWheel>().activeForm.animalForm.name;
            TriggerMonologue(formName);
        }

    }

    public void TriggerMonologue(string formName)
    {
        Monologue mono = monologues.Find(m => m.formName == formName);
        if (mono == null) { mono = defaultMonologue; }
        MonologueSystem.AddMonologue(mono);

        if (oneShot)
            StartCoroutine(WaitForEndAndDestroy());
    }

    IEnumerator WaitForEndAndDestroy()
    {
        // Polls the static flag each frame; the coroutine stops with this object when it is
        // destroyed.
        while (MonologueSystem.IsDialogueActive())
        {
            yield return null;
        }

        Destroy(gameObject);
    }


    public void DestroySelf()
    {
        Destroy(gameObject);
    }
}
