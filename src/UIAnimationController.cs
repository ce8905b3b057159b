/*
 * Plays and steps idle actions on an Animation component found under a given object.
 * DealCalsaDexAction picks an action for a stand id, builds the action unit, fetches the clip's
 * AnimationState and plays it. The caller then calls TickAction each frame with elapsed time.
 * TickAction turns the clip's normalized time into an integer key, fires audio events whose
 * trigger time that key has reached, and at the clip's end either resets the unit, moves to the
 * next sub-action or replays. The counters mEventIndex, mActionKey and mActionTime are shared by
 * these methods and cleared whenever a clip starts or ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// UI模块的动画控制器
/// </summary>
public class UIAnimationController
{
    Animation mAnimation;

    public List<ActionEvent> mCacheEventList = new List<ActionEvent>();
    Dictionary<int, ActionProto> mActionDics;
    AnimationState mCachedAnimationState; // 动画播放进度
    float mAnimSpeed = 1f;

    //动作类型表
    MainActionUnit m_CurActionUnit;

    /// <summary>
    /// Last key whose events were processed. Starting at -1 lets events with trigger time 0 fire on
    /// the first tick.
    /// </summary>
    int mActionKey = -1;
    /// <summary>
    /// Indexed by stand id minus one, so DealCalsaDexAction accepts stand ids 1 to 6; any other id
    /// throws IndexOutOfRangeException.
    /// </summary>
    uint[] standIdleVec = new uint[] { 10004, 20002, 30001, 40002, 50001, 60001 };
    int mActionTime;
    /// <summary>
    /// Position in the current sub-action's event list; events before it have already fired.
    /// </summary>
    int mEventIndex;
    bool isEnd = true;
    /// <summary>
    /// Stand id of the previous action, passed to the next MainActionUnit and updated after each
    /// DealCalsaDexAction.
    /// </summary>
    byte lastStandId = 0;

    public UIAnimationController(GameObject obj)
    {
        if (obj == null)
            return;
        // mAnimation stays null when obj is null; FetchAnimation and IsTrackEnd check for that.
        mAnimation = Utility.FindNode<Animation>(obj, "cu_cat2_maker");
    }
    /// <summary>
    /// 播放动画对应的控制器
    /// </summary>
    public AnimationState CachedAnimationState
    {
        get { return mCachedAnimationState; }
    }
    /// <summary>
    /// 当前播放动画的速度
    /// </summary>
    public float AnimSpeed
    {
        get { return mAnimSpeed; }
        set { mAnimSpeed = value; }
    }
    /// <summary>
    /// 可获取当前动作播放的时间,计数已毫秒为单位
    /// </summary>
    public int ActionTime
    {
        get
        {
            return mActionTime;
        }
    }
    /// <summary>
    /// 重置动画的状态
    /// </summary>
    /// <param name="animState"></param>
    /// <param name="startTime"></param>
    void ResetAnimation(AnimationState animState, float startTime = 0)
    {
        // Times are on a 0 to 100 scale and multiplied by 0.01 into normalized time. For example,
        // startTime 0 with a sub-action start time of 30 gives normalizedTime 0.3, and startTime
        // 50 gives 0.5. The event index and key are cleared so the events fire again from the new
        // position.
        animState.normalizedTime = startTime == 0 ? m_CurActionUnit.curSubUnit.GetActionStartTime() * 0.01f : startTime * 0.01f;
        animState.speed = m_CurActionUnit.curSubUnit.GetActionSpeed(); // Progress/Frame
        animState.wrapMode = (WrapMode)m_CurActionUnit.curSubUnit.GetActionWrapMode();
        mEventIndex = 0;
        mActionKey = -1;
    }
    /// <summary>
    /// 切换动画
    /// </summary>
    /// <param name="startTime">动画切换的开始时间</param>
    AnimationState FetchAnimation(float startTime = 0)
    {

        if (m_CurActionUnit == null || mAnimation == null || m_CurActionUnit.curSubUnit == null)
            return null;

        AnimationState animState = null;
        // The clip is looked up by the current sub-action's animation name. A missing clip is
        // logged and yields null, which makes the callers skip playback.
        animState = mAnimation[m_CurActionUnit.GetCurAnimationName()];
        if (animState == null)
        {
            Debug.LogError(string.Format("Fail to change animation: {0}", m_CurActionUnit.GetCurAnimationName()));
            return null;
        }
        this.ResetAnimation(animState, startTime);
        return animState;
    }

    public void InitAnimation()
    {
        if (mAnimation == null)
        {
            Debug.LogError("mAnimation not find");
        }
    }

    public void PlayAnim(AnimationState animState, float BlendTime)
    {
        // Caching the state is what enables TickAction and GetNextKey, which both return early
        // while it is null.
        mCachedAnimationState = animState;
        mAnimSpeed = animState.speed;
        float fBlendTime = 0.1f;

        {
            isEnd = false;

            if (fBlendTime == 0)
            {
                mAnimation.Play(animState.name);
            }
            else
            {
                mAnimation.Play(animState.name);
            }
            mActionTime = 0;
            mEventIndex = 0;
            mActionKey = -1;
        }

        Logger.Debug("播放 动画 " + animState.name);
    }

    public void DealCalsaDexAction(int curStandId)
    {
        // The stand id indexes standIdleVec after subtracting one. For example, id 3 selects the
        // third entry.
        MainActionItem mainActionItem = new MainActionItem(standIdleVec[curStandId - 1], curStandId);
        m_CurActionUnit = new MainActionUnit(mainActionItem, this.lastStandId, false);
        // The new stand id is stored as a byte so the next call can hand it over as the previous
        // stand.
        lastStandId = (byte)mainActionItem.standid;
        this.Reset();
        if (m_CurActionUnit == null)
        {
            return;
        }
        AnimationState animState = this.FetchAnimation();
        if (animState == null)
        {
            return;
        }
        this.PlayAnim(animState, 0);
    }
    /// <summary>
    /// 当前动画是否播放完
    /// </summary>
    /// <returns></returns>
    public bool IsTrackEnd()
    {
        // With no Animation component this reports not ended, so IsActioning returns true.
        if (mAnimation == null)
            return false;
        else
            return isEnd;
    }

    public bool IsActioning()
    {
        return !IsTrackEnd();
    }

    /// <summary>
    /// Returns -1 when no action or no clip is loaded and 0 otherwise. deltaTime is passed on to the
    /// action unit and the key lookup.
    /// </summary>
    public int TickAction(int deltaTime)
    {
        if (m_CurActionUnit == null || m_CurActionUnit.curSubUnit == null || mCachedAnimationState == null)
            return -1;
        m_CurActionUnit.TickAction(deltaTime);
        mActionTime += deltaTime;
        int nextKey = this.GetNextKey(deltaTime);
        // Events are processed only when the key moves forward. Repeated ticks at the same key
        // fire nothing twice.
        if (nextKey > mActionKey)
        {
            this.ProcessEventList(nextKey, deltaTime);
            mActionKey = nextKey;
        }

        // End of clip: above 0.96 when playing forward, or below 0.02 when playing in reverse. The
        // counters are cleared before the unit advances.
        if ((mCachedAnimationState.speed > 0 && this.mCachedAnimationState.normalizedTime > 0.96)
            || (mCachedAnimationState.speed < 0 && this.mCachedAnimationState.normalizedTime < 0.02))
        {
            this.Reset();
            Logger.Debug(" 动作结束 :" + this.m_CurActionUnit.curSubUnit.GetActinName());
            m_CurActionUnit.OnCurActionDone();

            // A finished main unit is reset without starting a new clip. A finished sub-unit
            // switches to the next one and plays its clip. Otherwise the same clip is rewound to
            // its start time and keeps playing.
            if (m_CurActionUnit.IsMainActionUnitDone())
            {
                m_CurActionUnit.Reset();
            }
            else if (m_CurActionUnit.IsSubActionUnitDone())
            {
                m_CurActionUnit.ChangeToNextSubActionUnit();
                var animState = FetchAnimation();
                if (animState == null)
                {
                    return 0;
                }
                PlayAnim(animState, 0);
            }
            else
            {
                this.ResetAnimation(mCachedAnimationState);
            }
        }

        return 0;
    }

    void ProcessEventList(int nextKey, int deltaTime)
    {
        if (m_CurActionUnit == null || m_CurActionUnit.curSubUnit == null || m_CurActionUnit.curSubUnit.subConfig == null || m_CurActionUnit.curSubUnit.subConfig.subproto == null)
            return;
        SubActionProto subAction = m_CurActionUnit.curSubUnit.subConfig.subproto;
        if (subAction.actionEventList.list.Count == 0 || mEventIndex >= subAction.actionEventList.list.Count)
            return;

        // Events are taken in list order and the loop stops at the first one not yet due. An event
        // listed after a later-triggering one therefore waits for it.
        while (mEventIndex < subAction.actionEventList.list.Count)
        {
            SubActionProto.eventData actionEventData = subAction.actionEventList.list[mEventIndex];
            if (actionEventData.trigerTime > nextKey)
                break;

            switch (actionEventData.eventCode)
            {
                // The first parameter is looked up as a mapping entry. Its value names an audio
                // resource that is loaded and played as a sound effect in the load callback.
                case (int)ActionEventEnum.PlayAudio:
                    if (actionEventData.paramvec.list.Count > 0)
                    {
                        MappingProto mp = MappingProtoManager.instance.Find((uint)actionEventData.paramvec.list[0]);
                        if (mp != null)
                        {
                            Singleton<ResourceCenter>.instance.LoadAudio(mp.mappingValue, (obj) =>
                            {
                                Singleton<AudioManager>.instance.PlaySE(obj as AudioClip);
                            }, false);
                        }
                    }

                    break;
                case 2:
                    break;
                case 3:
                    break;
                default:
                    break;
            }
            // The index advances for every due event, including codes that do nothing, so none is
            // revisited.
            mEventIndex++;
        }
    }

    /// <summary>
    /// 获取动作播放中的事件列表
    /// </summary>
    /// <returns></returns>
    public List<ActionEvent> getCacheEventList()
    {
        return mCacheEventList;
    }

    void CacheEventList(ActionEvent actionEventData)
    {
        mCacheEventList.Add(actionEventData);
    }

    int GetNextKey(int deltaTime)
    {
        if (mCachedAnimationState == null)
            return -1;
        // The key is normalized time times 100, truncated. For example, 0.437 gives key 43.
        return (int)(mCachedAnimationState.normalizedTime * 100f);
    }


    void Reset()
    {
        mEventIndex = 0;
        mActionTime = 0;
        mActionKey = -1;
    }
}
