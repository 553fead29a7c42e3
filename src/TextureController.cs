/*
 * Sets draw order from height so objects lower on screen draw in front. The order is -round(y ×
 * 100) from mainGameObject, or from this transform when that is unset. It goes to a SortingGroup
 * if there is one, else to a SpriteRenderer, and is recomputed only when y changes.
 */
using UnityEngine;

public class TextureController : MonoBehaviour
{
    float lastY;
    public Transform mainGameObject;
    // Start is called before the first frame update
    void Start()
    {
        UpdateGroup();
    }

    // Update is called once per frame
    void Update()
    {
        if (lastY != mainGameObject.position.y)
        {
            UpdateGroup();
        }
    }

    void UpdateGroup()
    {
        if (mainGameObject == null) mainGameObject = transform;
        if(GetComponent<UnityEngine.Rendering.SortingGroup>()!=null)
        {
            // y = 1.234 gives -123 and y = -2 gives 200.
            GetComponent<UnityEngine.Rendering.SortingGroup>().sortingOrder = Mathf.RoundToInt(mainGameObject.position.y * 100) * -1;
        }
        else if (GetComponent<SpriteRenderer>()!=null)
        {
            GetComponent<SpriteRenderer>().sortingOrder = Mathf.RoundToInt(mainGameObject.position.y * 100) * -1;
        }
        lastY = mainGameObject.position.y;

    }
}
