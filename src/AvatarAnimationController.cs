/*
 * Plays the sub-actions of one MainActionUnit on the model's legacy Animation component and drives
 * their timed events. DealCalsaDexAction starts a main action. TickAction is then called each
 * step: it advances the unit, fires events whose trigger time has been passed, detects the end of
 * the clip, and then replays it, moves to the next sub-action or reports completion to the owner's
 * FSM. InitAnimation must run first, since nothing plays while mAnimation is null. A pending input
 * or a dirty FSM state drops the current unit at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class AvatarAnimationController
{
    private MaoMiObjectInfo mOwner = null;

    private Animation mAnimation = null;
    private Dictionary<int, ActionProto> mActionDics = null;

    // 当前动画状态
    private AnimationState mCachedAnimationState = null;

    public List<ActionEvent> mCacheEventList = new List<ActionEvent>();



    // 播放主动作
    private MainActionUnit m_CurActionUnit;




    // 动画速度
    private float mAnimSpeed = 1f;
    public AnimationState CachedAnimationState { get { return mCachedAnimationState; } }

    public float AnimSpeed { get { return mAnimSpeed; } set { mAnimSpeed = value; } }

    private int mActionTime = 0;
    public int ActionTime {  get { return mActionTime; } }

    /// <summary>
    /// Last event key processed, as a percentage of the clip (0–100). -1 means none yet, so key 0
    /// still counts as new.
    /// </summary>
    private int mActionKey = -1;

    // 播放过程中短Event 
    private int mEventIndex = 0;
    

    // 播放结束
    private bool isEnd = true;

    public AvatarAnimationController(MaoMiObjectInfo owner)
    {
        mOwner = owner;
    }

    private void ResetAnimation(AnimationState animState, float startTime = 0)
    {
        // Start times are stored in percent of the clip, so 25 becomes normalizedTime 0.25. A
        // startTime of 0 means "use the sub-action's own start", which is its endTime when it
        // plays reversed.
        animState.normalizedTime = startTime == 0 ? m_CurActionUnit.curSubUnit.GetActionStartTime() * 0.01f : startTime * 0.01f;
        animState.speed = m_CurActionUnit.curSubUnit.GetActionSpeed();
        animState.wrapMode = (WrapMode)m_CurActionUnit.curSubUnit.GetActionWrapMode();
        animState.enabled = true;
        // Resetting the key and event index lets every event of the clip fire again on a replay.
        mActionKey = -1;
        mEventIndex = 0;
    }

    // 找到动画的剪切
    private AnimationState FetchAnimation(float startTime = 0)
    {
        if (m_CurActionUnit == null || mAnimation == null || m_CurActionUnit.curSubUnit == null)
        {
            return null;
        }

        AnimationState _state = null;

        // The clip is looked up by the current sub-action's actionName, so that name must match a
        // clip on the Animation component.
        _state = mAnimation[m_CurActionUnit.GetCurAnimationName()];
        if (_state == null)
        {
            Debug.LogError((string.Format("Fail to change animation: {0}", m_CurActionUnit.GetCurAnimationName())));
            return null;
        }

        ResetAnimation(_state, startTime);
        return _state;
    }

    public void InitAnimation()
    {
        mAnimation = mOwner.modelController.Model.GetComponentInChildren<Animation>();
        if (mAnimation == null)
        {
            Debug.LogError("mAnimation not find");
        }
    }

    // 真正地在运行动画
    public void PlayAnim(AnimationState animState, float BlendTime)
    {
        mCachedAnimationState = animState;

        mAnimSpeed = animState.speed;
        float fadeTime = 0.1f;
        isEnd = false;

        if (fadeTime == 0)
        {
            mAnimation.Play(animState.name);
        }
        else
        {
            mAnimation.Play(animState.name);
        }
        mActionTime = 0;
        mActionKey = -1;
        mEventIndex = 0;

        Logger.Debug("播放 动画 " + animState.name);

        ChangeForceSkinAnimation(false);
    }

    private void ChangeForceSkinAnimation(bool bForce)
    {
       // Culling based on renderers lets Unity skip animating the model while it is not rendered.
       mAnimation.cullingType = bForce == true ? AnimationCullingType.AlwaysAnimate : AnimationCullingType.BasedOnRenderers;
    }

    /// <summary>
    /// Stand id of the previous main action, where 0 means none. It is cast to byte, so stand ids
    /// above 255 wrap.
    /// </summary>
    private byte lastStandId = 0;


    public void DealCalsaDexAction(MainActionItem actondata, bool isInput)
    {
        // Passing the previous stand id lets MainActionUnit put a transition sequence in front of
        // the action when the stand changes.
        m_CurActionUnit = new MainActionUnit(actondata, lastStandId, isInput);
        lastStandId = (byte)actondata.standid;
        Reset();

        if (m_CurActionUnit == null)
        {
            return;
        }

        AnimationState _state = FetchAnimation();
        if (_state == null)
        {
            return;
        }

        PlayAnim(_state, 0);
    }

    public bool IsTrackEnd()
    {
        if (mAnimation == null)
        {
            return false;
        }

        // Reports false while no Animation component was found, so IsActioning stays true in that
        // case.
        return isEnd;
    }

    public bool IsActioning()
    {
        return !IsTrackEnd();
    }
    /// <summary>
    /// Returns -1 when nothing is playing and 0 otherwise. deltaTime is in the same integer units
    /// that MainActionUnit adds to its progress.
    /// </summary>
    public int TickAction(int deltaTime)
    {
        // 动画播放结束
        if (m_CurActionUnit == null || m_CurActionUnit.curSubUnit == null || mCachedAnimationState == null)
        {
            return -1;
        }

        m_CurActionUnit.TickAction(deltaTime);
        mActionTime += deltaTime;

        // 运行动画
        mCachedAnimationState.enabled = true;

        // 判断是否需要中断播放
        if (mOwner.mFSM.HasInputAction() || mOwner.mFSM.IsStateDirty)
        {
            m_CurActionUnit = null;
            mCachedAnimationState = null;
            isEnd = true;
            return 0;
        }

        // Events are keyed by whole clip percent, so they fire at most once per percent step.
        // Events are only checked when the key moves forward.
        int keyNext = GetNextKey(deltaTime);
        // next key 比较大的时候才执行最后的执行事件
        if (keyNext > mActionKey)
        {
            ProcessEventList(keyNext, deltaTime);
            mActionKey = keyNext;
        }

        // 根据 stand 判断是否返回 Stand Event List.
        //     ==> 全部播放...
        if ((mCachedAnimationState.speed > 0 && mCachedAnimationState.normalizedTime > 0.96) || (mCachedAnimationState.speed < 0 && mCachedAnimationState.normalizedTime < 0.02))
        {
            Reset();

            Logger.Debug(" 动作结束 :" + m_CurActionUnit.curSubUnit.GetActinName());

            // 静姐输入
            if (!mOwner.mFSM.HasInputAction() && !mOwner.mFSM.IsStateDirty)
            {
                // Counts one full play for count-based sub-actions. Time-based ones were already
                // advanced in m_CurActionUnit.TickAction.
                m_CurActionUnit.OnCurActionDone();

                // 切换下一个子动作
                if (m_CurActionUnit.IsMainActionUnitDone())
                {
                    mOwner.mFSM.OnMainActionDone(m_CurActionUnit.isInputAction);
                    m_CurActionUnit = null;
                    mCachedAnimationState = null;
                    isEnd = true;
                }
                else if (m_CurActionUnit.IsSubActionUnitDone())
                {
                    // 切到下一个动作
                    m_CurActionUnit.ChangeToNextSubActionUnit();
                    AnimationState _state = FetchAnimation();
                    if (_state == null)
                    {
                        return 0;
                    }

                    PlayAnim(_state, 0);

                }
                else
                {
                    // 重新播放自己
                    ResetAnimation(mCachedAnimationState);
                }
            }
            else
            {
                m_CurActionUnit = null;
                mCachedAnimationState = null;
                isEnd = true;
            }
        }

        return 0;
    }

    private void ProcessEventList(int nextKey, int deltaTime)
    {
        if (m_CurActionUnit == null || m_CurActionUnit.curSubUnit == null || m_CurActionUnit.curSubUnit.subConfig == null || m_CurActionUnit.curSubUnit.subConfig.subproto == null)
        {
            return;
        }

        SubActionProto sap = m_CurActionUnit.curSubUnit.subConfig.subproto;
        // Assumes actionEventList is sorted by trigerTime. mEventIndex marks the first event not
        // yet fired, so each event fires once per play.
        if(sap.actionEventList.list.Count == 0 || mEventIndex >= sap.actionEventList.list.Count)
        {
            return;
        }

        while (mEventIndex < sap.actionEventList.list.Count)
        {
            SubActionProto.eventData evt = sap.actionEventList.list[mEventIndex];
            // The first event still in the future ends the walk. Later events wait for a larger
            // key.
            if (evt.trigerTime > nextKey)
            {
                break;
            }

            // 处理当前event
            switch (evt.eventCode)
            {
                case (int)ActionEventEnum.PlayAudio: // Play Sound
                    {
                        if(evt.paramvec.list.Count > 0)
                        {
                            // The first parameter is a MappingProto id whose mappingValue names
                            // the audio resource. The clip loads asynchronously and is played as a
                            // sound effect in the callback.
                            MappingProto mapproto = MappingProtoManager.instance.Find((uint)evt.paramvec.list[0]);
                            if(mapproto == null)
                            {
                                // This break only leaves the switch, so the event is still
                                // consumed by the increment below.
                                break;
                            }

                            Singleton<ResourceCenter>.instance.LoadAudio(mapproto.mappingValue, delegate (UnityEngine.Object obj)
                            {
                                Singleton<AudioManager>.instance.PlaySE(obj as AudioClip);
                            },false);
                        }
                    }

                    break;
                case 2: // emoji
                    {

                    }
                    break;
                case 3:
                    {
                    }

                    break;
                default:
                    break;
            }

            mEventIndex++;
        }
    }

	public List<ActionEvent> getCacheEventList()
	{
		return mCacheEventList;
	}

	private void CacheEventList(ActionEvent actionEventData)
	{
		mCacheEventList.Add(actionEventData);
	}

    private int GetNextKey(int deltaTime)
    {
        if (mCachedAnimationState == null)
        {
            return -1;
        }

        // Truncates, so normalizedTime 0.437 gives key 43.
        return (int)(mCachedAnimationState.normalizedTime * 100);
    }


    private void Reset()
    {
        mEventIndex = 0;
        mActionTime = 0;
        mActionKey = -1;
    }

    public void Init(MaoMiUnitInfo unitInfo)
    {
        // Takes the action dictionary from the owner's unit info.
        mActionDics = mOwner.maomiUnitInfo.mActionDics;
    }

}
