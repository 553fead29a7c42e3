/*
 * Follows the target in the XY plane with a dead zone of radius moveSpace, keeping the camera at z
 * = -10.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public Transform target;
    public float moveSpace;
    public float lerpTime;

    void Start()
    {
    }

    void FixedUpdate()
    {
        float dist = Vector2.Distance(target.position, transform.position);

        if (dist > moveSpace)
        {
            // The lerp factor grows with the square of the overshoot: 1 unit past the zone at a
            // 0.02 s step gives 0.02, 3 units give 0.18.
            Vector2 pos = Vector2.Lerp(transform.position, target.transform.position, (dist-moveSpace)* (dist - moveSpace) * Time.deltaTime);
            transform.position = new Vector3(pos.x, pos.y, -10);
        }
    }

    void LerpCamera()
    {
        Vector2 pos = Vector2.Lerp(transform.position, target.transform.position, Time.deltaTime*2);
        transform.position = new Vector3(pos.x, pos.y, -10);
    }
}
