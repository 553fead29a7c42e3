/*
 * Cycles three child objects once per second from Time.time, keeping exactly one active and
 * switching only when the chosen part changes.
 */
using UnityEngine;

public class fishswapper : MonoBehaviour
{
    public GameObject part1;
    public GameObject part2;
    public GameObject part3;
    GameObject last;

    private void Update()
    {
        // With f = Time.time % 1, part1 shows for f in 0.375–0.625, part3 for f below 0.125 or
        // above 0.875, and part2 otherwise. Each second therefore runs part3, part2, part1, part2,
        // part3.
        if (Mathf.Abs(Time.time % 1 - 0.5f)*2 - 0.5f < -0.25f)
        {
            if (last != part1)
                ChangePart(part1);
        }
        else if (Mathf.Abs(Time.time % 1 - 0.5f)*2 - 0.5f > 0.25f)
        {
            if (last != part3)
                ChangePart(part3);
        }
        else if (last != part2)
        {
            ChangePart(part2);
        }
    }

    void ChangePart(GameObject part)
    {
        if (part == part1)
        {
            part1.SetActive(true);
            part2.SetActive(false);
            part3.SetActive(false);
        }
        else if (part == part2)
        {
            part1.SetActive(false);
            part2.SetActive(true);
            part3.SetActive(false);
        }
        else
        {
            part1.SetActive(false);
            part2.SetActive(false);
            part3.SetActive(true);
        }
        last = part;
    }


}
