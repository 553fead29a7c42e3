/*
 * Keeps the player's list of animal forms, each paired with an instance spawned under this object,
 * and switches which instance is active. AddAnimal spawns a form's prefab hidden and refreshes the
 * selection panel buttons. A button click calls SwitchToForm, which starts the changeAnimal
 * coroutine: it plays the Poof trigger, waits about 0.2 seconds, then calls ChangeAnimalInstantly.
 * Forms are looked up by the asset's name while the buttons pass formName, so the two must be
 * equal for a click to switch anything.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimalSelectionWheel : MonoBehaviour
{
    [SerializeField] GameObject animalSelectionPanel;
    [SerializeField] List<AnimalFormEntry> animalForms;
    [SerializeField] GameObject Poof;
    public AnimalFormEntry activeForm;

    public bool inWater;
    bool changingForm;
    
    void Start()
    {
        UpdateSelectionBox();
    }

    void Update()
    {
        
    }

    public void AddAnimal(AnimalForm animalForm)
    {
        Debug.Log("Adding form " + animalForm.name);
        AnimalFormEntry newEntry = new AnimalFormEntry();
        newEntry.animalForm = animalForm;
        newEntry.animalObject = Instantiate(animalForm.prefab);
        newEntry.animalObject.active = false;
        newEntry.animalObject.transform.parent = transform;
        newEntry.animalObject.transform.localPosition = Vector3.zero;
        newEntry.animalObject.transform.localScale = animalForm.prefab.transform.localScale;

        animalForms.Add(newEntry);
        UpdateSelectionBox();
    }

    public void SwitchToForm(string name)
    {
        // changingForm stays set until changeAnimal finishes, so clicks during a change are
        // dropped instead of starting overlapping coroutines.
        if (changingForm || inWater) return;
        StartCoroutine(changeAnimal(name));
    }

    public IEnumerator changeAnimal(string animal)
    {
        changingForm = true;
        // An unknown name plays no effect; the flag is still cleared below.
        if(animalForms.Find(f => f.animalForm.name == animal) != null)
        {
            Poof.GetComponent<Animator>().SetTrigger("Poof");
            float time = 0;
            // Counts scaled time, so while Time.timeScale is 0 deltaTime is 0 and the wait holds
            // until the game resumes.
            while(time < 0.2)
            {
                time += Time.deltaTime;
                yield return null;
            }
            Poof.GetComponent<Animator>().ResetTrigger("Poof");
            ChangeAnimalInstantly(animal);
        }
        changingForm = false;
    }

    void UpdateSelectionBox()
    {
        // Child 0 of the panel is skipped, so child i shows form i-1; with 5 children and 3 forms,
        // children 1 to 3 are filled and child 4 is left as it was.
        for(int i = 1; i < animalSelectionPanel.transform.childCount; i++)
        {
            if (i - 1 >= animalForms.Count) break;
            
            GameObject selectionButton = animalSelectionPanel.transform.GetChild(i).gameObject;
            selectionButton.SetActive(true);
            AnimalForm form = animalForms[i-1].animalForm;
            animalSelectionPanel.transform.GetChild(i).GetComponent<Image>().sprite = form.dialogueSprite;
            // Clearing first keeps refreshes after each AddAnimal from stacking several handlers
            // on one button.
            selectionButton.GetComponent<Button>().onClick.RemoveAllListeners();
            // form is declared inside the loop, so each lambda captures its own form.
            selectionButton.GetComponent<Button>().onClick.AddListener(() => SwitchToForm(form.formName));
        }
    
    }

    public void ChangeAnimalInstantly(string animal)
    {
        AnimalFormEntry newForm = animalForms.Find(f => f.animalForm.name == animal);

        // Hides the current instance before showing the new one so only one form object is active;
        // the name must exist in the list because newForm is used without a check.
        activeForm.animalObject.SetActive(false);
        activeForm = newForm;
        activeForm.animalObject.SetActive(true);
    }
}
