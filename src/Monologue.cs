/*
 * Serializable dialogue data: an ordered list of lines for one form, each with speaker side,
 * portrait and an event.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Monologue
{
    public string formName;
    public MonologText[] monologue;
}


[System.Serializable]
public class MonologText
{
    public string text;
    public bool isPlayer;

    public Sprite talkerImage;

    public UnityEvent onMonologue;
}
