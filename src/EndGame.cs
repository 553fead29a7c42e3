/*
 * Exposes Close, which quits the running application.
 */
using UnityEngine;

public class EndGame : MonoBehaviour
{
    public void Close()
    {
        Application.Quit();
    }
}
