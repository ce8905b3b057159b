/*
 * Moves the model's uniform scale toward mDestScale in Update. With isSlerp set, the scale eases
 * through Utility.SmoothSlerp and snaps once it is within 0.0001. Without it, the scale jumps on
 * the next Update. Each change is written to the model's localScale.
 */
using UnityEngine;

//角色缩放的控制器
public class ScalerController
{
    private MaoMiObjectInfo mOwner;
    private float m_startTime;
    private float m_totalTime;

    private bool m_bStarted;

    private float mSrcScale = 1.0f;
    private float mDestScale = 1.0f;
    private float mScale = 1.0f;

    public ScalerController(MaoMiObjectInfo owner)
    {
        mOwner = owner;
    }

    //speed from param
    public void Init(MaoMiUnitInfo unitInfo)
    {
        // Resets the values to 1 without touching the model's transform.
        mSrcScale = mDestScale = mScale = 1.0f;
        m_bStarted = false;
        m_totalTime = 0;
    }
    public void setScaler(float value, bool isSlerp = false)
    {
        mDestScale = value;
        m_bStarted = isSlerp;
    }
    public void Update(float delTime)
    {
        if (mScale != mDestScale)
        {
            if (m_bStarted)
            {
                mScale = Utility.SmoothSlerp(ref mScale, ref mDestScale, delTime, 4);
                if (Mathf.Abs(mDestScale - mScale) <= 0.0001)
                {
                    mScale = mDestScale;
                    m_bStarted = false;
                }

                mOwner.modelController.Model.transform.localScale = UnityEngine.Vector3.one * mScale;
            }
            else
            {
                mScale = mDestScale;
                mOwner.modelController.Model.transform.localScale = UnityEngine.Vector3.one * mScale;
            }
        }
    }
}
