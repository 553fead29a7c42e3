/*
 * Moves this object toward the target's position as captured at call time, stopping within 0.1
 * units.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Goto : MonoBehaviour
{
    public float movementSpeed = 5;

    public void MoveTo(Transform target)
    {
        StartCoroutine(MoveToCoroutine(target.position));
    }

    IEnumerator MoveToCoroutine(Vector3 targetPos)
    {
        while(Vector3.Distance(targetPos, transform.position) > 0.1f)
        {
            // The speed factor (sin(3t)+1)/2 pulses between 0 and 1, about every 2.1 seconds.
            transform.position = Vector3.MoveTowards(transform.position, targetPos, movementSpeed * Time.deltaTime * ((Mathf.Sin(Time.time * 3) + 1) / 2));
            yield return null;
        }
    }
}
