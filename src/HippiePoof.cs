/*
 * Fires the Poof trigger on this object's Animator when PlayAnimation is called.
 */
using UnityEngine;

public class HippiePoof : MonoBehaviour
{
    public void PlayAnimation()
    {
        GetComponent<Animator>().SetTrigger("Poof");
    }
}
