using UnityEngine;

/// <summary>
/// Orbits Camera.main around this object: left drag rotates it and the scroll wheel changes its
/// distance.
/// </summary>
public class RPGCameraProxy : MonoBehaviour
{
    private float rotateX = 0;
    private float rotateY = 0;
    /// <summary>
    /// Distance along local Z; it is negative so the camera sits behind the target.
    /// </summary>
    private float distanceZ = -4;

    // Use this for initialization
    void Start()
    {
        // The same placement as a drag, from angles 0, so the start view is 2 up and 4 back in the
        // target's frame and the first drag does not jump.
        Camera.main.transform.position = transform.position + transform.rotation *
                                         Quaternion.Euler(rotateY, rotateX, 0) *
                                         new Vector3(0, 2, distanceZ);
        Camera.main.transform.LookAt(transform);
    }

    // Update is called once per frame
    void Update()
    {
        RotateAroundCube();
    }

    //绕cube旋转
    void RotateAroundCube()
    {
        //左键按下或滚轮滚动时才旋转
        if (Input.GetMouseButton(0) || Input.GetAxis("Mouse ScrollWheel") != 0)
        {
            // Mouse deltas are scaled by 5 degrees per axis unit, and the angles build up across
            // frames.
            float x = Input.GetAxis("Mouse X");
            rotateX += (x * 5f);
            print("rotateX" + rotateX);

            float y = Input.GetAxis("Mouse Y");
            rotateY += (y * 5f);
            print("rotateY" + rotateY);

            //限制y轴旋转 因为Y轴是从上到下
            rotateY = Mathf.Clamp(rotateY, -80, 80);

            // Scrolling forward raises distanceZ toward -2, so the camera moves closer; the clamp
            // keeps the distance between 2 and 8 units.
            distanceZ += (Input.GetAxis("Mouse ScrollWheel") * 5f);
            distanceZ = Mathf.Clamp(distanceZ, -8, -2);

            //旋转
            Camera.main.transform.position = transform.position + transform.rotation *
                                             Quaternion.Euler(rotateY, rotateX, 0f) * new Vector3(0, 2, distanceZ);
            // LookAt runs after the move so the camera faces the target from its new position.
            Camera.main.transform.LookAt(transform);
        }
    }
}
