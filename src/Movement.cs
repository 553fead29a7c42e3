/*
 * Moves the player from WASD input each physics step. Each axis of dir ramps toward ±1 while its
 * key is held and eases back to 0 over stopTime seconds once released. The vector is capped at
 * length 1 and scaled by moveSpeed. calcAnim flips the sprite and sets Running on the active
 * form's Animator. MonologueSystem calls ResetSpeed to stop the player before dialogue.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public float moveSpeed;
    public float stopTime = 0;
    public float acceleration;
    Vector2 dir;

    void Start()
    {
        dir = new Vector2(0, 0);
    }

    public void RemoveParent()
    {
        gameObject.transform.parent = null;
    }

    void FixedUpdate()
    {
        // Requiring dir.y >= 0 means pressing S while moving up goes to the braking branch, so the
        // player slows to 0 before reversing.
        if (Input.GetKey(KeyCode.W)&&dir.y >= 0)
        {
            if(dir.y < 1)
            {
                // With acceleration 4, full speed is reached from rest in 0.25 seconds.
                dir.y += Time.deltaTime * acceleration;
                if (dir.y > 1) dir.y = 1;
            }
        }
        else if (Input.GetKey(KeyCode.S) && dir.y <= 0)
        {
            if (dir.y > -1)
            {
                dir.y -= Time.deltaTime * acceleration;
                if (dir.y < -1) dir.y = -1;
            }
        }
        else
        {
            if(dir.y < 0 )
            {
                // With stopTime 0 the float division gives infinity, and the clamp stops the axis
                // at once.
                dir.y += Time.deltaTime / stopTime;
                if (dir.y > 0) dir.y = 0;
            }
            if(dir.y > 0)
            {
                dir.y -= Time.deltaTime / stopTime;
                if (dir.y < 0) dir.y = 0;
            }
        }

        //Horizontal Movement
        if (Input.GetKey(KeyCode.A) && dir.x <= 0)
        {
            if (dir.x > -1)
            {
                dir.x -= Time.deltaTime * acceleration;
                if (dir.x < -1) dir.x = -1;
            }
        }
        else if (Input.GetKey(KeyCode.D) && dir.x >= 0)
        {
            if (dir.x < 1)
            {
                dir.x += Time.deltaTime * acceleration;
                if (dir.x > 1) dir.x = 1;
            }
        }
        else
        {
            if (dir.x < 0)
            {
                dir.x += Time.deltaTime / stopTime;
                if (dir.x > 0) dir.x = 0;
            }
            if (dir.x > 0)
            {
                dir.x -= Time.deltaTime / stopTime;
                if (dir.x < 0) dir.x = 0;
            }
        }

        // Diagonal input (1,1) becomes about (0.707,0.707), so moving diagonally isn't faster.
        if (dir.sqrMagnitude > 1) dir = dir.normalized;

        transform.position += new Vector3(dir.x, dir.y, 0) * Time.deltaTime * moveSpeed;
            
        calcAnim();
    }

    public void calcAnim()
    {
        // The ±0.98 checks flip facing only from a near-unit scale and always set x to exactly ±1.
        if(dir.x < 0 && transform.localScale.x >= 0.98)
        {
            transform.localScale = new Vector3(-1, transform.localScale.y, transform.localScale.z);
        }
        else if(dir.x > 0 && transform.localScale.x <= -0.98)
        {
            transform.localScale = new Vector3(1, transform.localScale.y, transform.localScale.z);
        }

        // Only Human and Bear animators are driven, at fixed child paths; other forms get no
        // Running update.
        switch (gameObject.GetComponent<AnimalSelectionWheel>().activeForm.animalForm.formName)
        {
            case "Human":
                Animating(transform.GetChild(1));
                break;
            case "Bear":
                Animating(transform.GetChild(2).GetChild(0));
                break;
        }
    }

    public void Animating(Transform target)
    {
        // A squared magnitude of 0.1 means roughly 32 percent of full speed.
        if(Mathf.Abs(dir.sqrMagnitude) > 0.1f)
        {
            target.GetComponent<Animator>().SetBool("Running", true);
        }
        else
        {
            target.GetComponent<Animator>().SetBool("Running", false);
        }
    }

    public void Bear()
    {
    }

    public void ResetPosition()
    {
        transform.localPosition = new Vector3(0, 0, 0);
    }

    public void ResetToStartPos()
    {
        transform.localPosition = new Vector3(-15, -10, 0);
    }
    public void ResetSpeed()
    {
        // Calling calcAnim here turns Running off at once, because FixedUpdate stops while
        // timeScale is 0.
        dir = Vector3.zero;
        calcAnim();
    }


}
