using UnityEngine;

public class WingChanger : MonoBehaviour
{
    public GameObject wing1;
    public GameObject wing2;
    public bool wingswap;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // 2*time mod 1 completes a cycle every half second, so each wing shows for a quarter
        // second.
        if (2 * Time.time % 1 < 0.5 && wingswap){
            wing2.SetActive(false);
            wing1.SetActive(true);
            wingswap = false;
        }
        else if (2 * Time.time % 1 >= 0.5 && !wingswap) {
            wing1.SetActive(false);
            wing2.SetActive(true);
            wingswap = true;
        }
    }
}
