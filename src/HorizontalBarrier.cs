using UnityEngine;

public class HorizontalBarrier : MonoBehaviour
{
    float timer;
    bool stopperd = false;
    float xVal = -0.3f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Debug.Log(transform.localEulerAngles.x);
        // After each swing, the barrier waits 3 seconds and then reverses direction.
        if (stopperd)
        {
            timer += Time.deltaTime;
            if (timer >= 3)
            {
                timer = 0;
                stopperd = false;
                xVal = -xVal;
            }
        }
        else {
            // Turns 0.3 degrees per frame, so the speed depends on frame rate.
            transform.Rotate(xVal, 0, 0);
            if (xVal < 0)
            {
                // Euler x is read in the range 0 to 360, so a downward swing that passes 300 shows
                // as a value between 0 and 300 and is clamped to 300.
                if (transform.localEulerAngles.x < 300)
                {
                    if (transform.localEulerAngles.x > 0)
                    {
                        stopperd = true;
                        timer = 0;
                        transform.localEulerAngles = new Vector3(300,transform.localEulerAngles.y, transform.localEulerAngles.z);
                    }
                }
               
            }
            if (xVal > 0)
            {
                // Passing 0 on the way up shows as a small angle, below the 300 of the lowered barrier.
                if (transform.localEulerAngles.x < 300)
                {
                    stopperd = true;
                    timer = 0;
                    transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, transform.localEulerAngles.z);
                }
            }
        }
       

    }
}
