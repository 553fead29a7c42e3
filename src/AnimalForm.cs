/*
 * Asset type for one animal form: a name, a dialogue portrait and a prefab; the serializable entry
 * pairs a form with its spawned instance.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "AnimalForm", menuName = "AnimalForm")]
public class AnimalForm : ScriptableObject
{
    public string formName;
    public Sprite dialogueSprite;
    public GameObject prefab;
}



[System.Serializable]
public class AnimalFormEntry
{
    public AnimalForm animalForm;
    public GameObject animalObject;
}
