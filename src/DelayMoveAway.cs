/*
 * Counts down from 5 seconds after Reset. When a frame's time would reach zero, it moves the
 * object to (2000, 2000, 0) and disables itself.
 */
using UnityEngine;

public class DelayMoveAway : MonoBehaviour
{

    public float passtime;
    public void Reset()
    {
        passtime = 5f;
        enabled = true;
    }

    void Update()
    {
        if (passtime>Time.deltaTime)
        {
            passtime -= Time.deltaTime;
        }
        else
        {
            passtime = 0f;
            transform.position = new Vector3(2000, 2000, 0);
            enabled = false;
        }
    }
}
