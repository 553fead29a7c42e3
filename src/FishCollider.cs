/*
 * Each frame disables this object's 2D collider while the player's active form has the asset name
 * formName, and enables it otherwise.
 */
using UnityEngine;

public class FishCollider : MonoBehaviour
{
    [SerializeField] string formName;
    private void Update()
    {
        if (GameObject.FindWithTag("Player").GetComponent<AnimalSelectionWheel>().activeForm.animalForm.name == formName)
            GetComponent<Collider2D>().enabled = false;
        else
            GetComponent<Collider2D>().enabled = true;
    }
}
