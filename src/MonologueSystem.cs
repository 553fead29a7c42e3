/*
 * Shows dialogue one line at a time while the game is paused. The static AddMonologue freezes
 * time, stops the player and starts a coroutine on the instance registered in Start. Each Return
 * press advances one line, and after the last line the boxes are hidden and timeScale goes back to
 * 1. isDialogueActive is static so MonologueTrigger can poll it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MonologueSystem : MonoBehaviour
{
    public GameObject rightChatBox;
    public GameObject leftChatBox;

    static bool isDialogueActive = false;

    /// <summary>
    /// Only one instance is kept; when several run Start, the last one wins.
    /// </summary>
    private static MonologueSystem system;

    void Start()
    {
        system = this;
    }

    public static void AddMonologue(Monologue mon)
    {
        //Lock Player
        Debug.Log("Monologue activated");
        // The coroutine still advances with timeScale 0 because yield return null resumes every
        // frame.
        Time.timeScale = 0;
        GameObject.FindWithTag("Player").GetComponent<Movement>().ResetSpeed();

        if (system == null) { Debug.LogError("Monologuesystem isn't attached to object"); return; }
        system.StartCoroutine(system.startMonologue(mon));
    }

    public static bool IsDialogueActive()
    {
        return isDialogueActive;
    }

    IEnumerator startMonologue(Monologue mon)
    {
        isDialogueActive = true;
        // Needs at least one line, since index 0 is shown before any check.
        int currentPart = 0;
        // A line's event fires when Return leaves it.
        ChangeText(mon.monologue[currentPart]);
        while (true)
        {
            // Key input isn't time-scaled, so Return still registers while paused.
            if (Input.GetKeyDown(KeyCode.Return))
            {
                mon.monologue[currentPart].onMonologue.Invoke();

                currentPart++;
                if (currentPart == mon.monologue.Length) break;
                ChangeText(mon.monologue[currentPart]);
            }
            yield return null;
        }
        isDialogueActive = false;
        RestoreDefaultGamestate();
    }

    private void RestoreDefaultGamestate()
    {
        leftChatBox.SetActive(false);
        rightChatBox.SetActive(false);
        // The parent's child 0 is a backdrop shared by both boxes; ChangeText shows it and this
        // hides it.
        leftChatBox.transform.parent.GetChild(0).gameObject.SetActive(false);
        Time.timeScale = 1;
    }

    void ChangeText(MonologText text)
    {
        leftChatBox.transform.parent.GetChild(0).gameObject.SetActive(true);
        leftChatBox.SetActive(false);
        rightChatBox.SetActive(false);

        // Player lines go to the left box and all other lines to the right; only one box is
        // visible at a time.
        if(text.isPlayer)
        {
            leftChatBox.transform.GetChild(0).GetComponent<Image>().sprite = text.talkerImage;
            leftChatBox.transform.GetChild(1).GetComponent<Text>().text = text.text;
            leftChatBox.SetActive(true);
        }
        else
        {
            rightChatBox.transform.GetChild(0).GetComponent<Image>().sprite = text.talkerImage;
            rightChatBox.transform.GetChild(1).GetComponent<Text>().text = text.text;
            rightChatBox.SetActive(true);
        }
    }
}
