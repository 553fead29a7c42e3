using UnityEngine;

/// <summary>
/// Attached to an object but has no behaviour of its own yet.
/// </summary>
public class BoatFix : MonoBehaviour
{

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
