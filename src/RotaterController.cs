/*
 * Turns the owner's transform toward a target rotation given as Euler angles. The setters store
 * m_dstDirection and start the motion. Update then slerps the rotation each frame until it is
 * within tolerance and stops. SetOrientation takes a yaw in radians, such as Atan2(x, z), and
 * either snaps to it or queues a slerp.
 */
using UnityEngine;

//角色朝向的控制器
public class RotaterController
{

    private MaoMiObjectInfo mOwner;
    //timer
    private bool m_bSetTime;
    private float m_slerpSpeed;
    private Vector3 m_dstDirection;
    private float m_startTime;
    private float m_totalTime;

    private bool m_bStarted;

    public RotaterController( MaoMiObjectInfo owner)
    {
        mOwner = owner;
        m_bSetTime = false;
        m_slerpSpeed = 8f;
        m_bStarted = false;
    }

    //显示有方向
    public Vector3 DstDirection
    {
        get { return m_dstDirection; }
        set { m_dstDirection = value; }
    }
    public Quaternion Rotation
    {
        get { return mOwner.CachedTransform.rotation; }
        set { mOwner.CachedTransform.rotation = value; }
    }
    //连续动作
    public void setDirection(Vector3 Direction)
    {
        // The components are reordered before being used as Euler angles; for example, (1, 2, 3)
        // becomes (2, 3, 1).
        m_dstDirection = new Vector3(Direction.y, Direction.z, Direction.x);

        Rotation = Quaternion.Euler(m_dstDirection);
    }

    //一次性动作
    public void setDirectionDuration(Vector3 Direction)
    {
        m_bStarted = true;
        m_dstDirection = Direction;
    }

    public void SetOrientation(float orient, bool slerp = false)
    {
        if(slerp)
        {
            m_bStarted = true;
            m_dstDirection = new Vector3(0f, orient * Mathf.Rad2Deg, 0f);
        }
        else
        {
            Rotation = Quaternion.Euler(0, orient * Mathf.Rad2Deg, 0);
        }
    }

    public void StartUpdate()
    {
        m_bStarted = true;
    }

    public float getYaw()
    {
        return Rotation.eulerAngles.y;
    }

    //speed from param
    public void Init(MaoMiUnitInfo unitInfo)
    {
        // The constructor's speed of 8 is replaced by 1, whatever unitInfo holds.
        m_slerpSpeed = 1f; 
    }

    //stop must ignore other move
    public void stopRoation(bool setDest)
    {
        m_bStarted = false;

        if (setDest)
            Rotation = Quaternion.Euler(m_dstDirection);
    }

    public void Update(float delTime)
    {
        if (m_bStarted == false)
            return;

        // Compares the rotations, so a target expressed outside 0..360 counts as reached too.
        if (Quaternion.Angle(Rotation, Quaternion.Euler(m_dstDirection)) <= 0.0004f)
        {
            m_bStarted = false;
            return;
        }

        // Each frame covers m_slerpSpeed times delTime of the remaining angle, so the turn slows
        // near the end. For example, a speed of 8 with delTime 0.02 covers 0.16 of the remaining
        // angle. Slerp clamps fractions above 1.
        Rotation = Quaternion.Slerp(Rotation, Quaternion.Euler(m_dstDirection), m_slerpSpeed * delTime);
    }

    public void FaceToTarget(Vector3 pos)
    {
        Vector3 dir = pos - mOwner.moveControler.Position;
        SetOrientation(Mathf.Atan2(dir.x, dir.z), true);
    }
}
