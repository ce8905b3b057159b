/*
 * Spins the object it sits on around its local y axis while a press is held, driven by horizontal
 * mouse movement polled on a repeating timer.
 */
using UnityEngine;

/// <summary>
/// 主界面转动角色
/// </summary>
public class RoleRotation : MonoBehaviour
{    
    private float m_PlayerRotationX;
    string nowname = "";
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// 移动主角镜头
    /// </summary>
    void OnPressPlayerRotation(GameObject Btn)
    {
        m_PlayerRotationX = Input.mousePosition.x;
        // Polls every 0.01 s until OnClickPlayerRotation cancels it; m_PlayerRotationX is the
        // reference x for the first tick.
        InvokeRepeating("PlayRotationMar", 0.01f, 0.01f);
    }

    void OnClickPlayerRotation()
    {
        CancelInvoke("PlayRotationMar");
    }

    void PlayRotationMar()
    {
        int Speed = 0;
        if (Input.mousePosition.x > m_PlayerRotationX)
        {
            Speed = -1;
        }
        else if (Input.mousePosition.x < m_PlayerRotationX)
        {
            Speed = 1;
        }

        Vector3 newEuler = transform.localEulerAngles;
        // Yaw changes by minus the mouse delta in degrees: x moving from 100 to 130 turns y by
        // -30.
        newEuler.y = newEuler.y + Speed * System.Math.Abs(Input.mousePosition.x - m_PlayerRotationX);
        transform.localEulerAngles = newEuler;

        // Resetting the reference makes each tick use only the movement since the previous tick.
        m_PlayerRotationX = Input.mousePosition.x;
    }
}
