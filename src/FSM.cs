/*
 * Drives one owner's animation by choosing, whenever the controller is free, between a queued
 * input action and an action generated by the owned IdleFSM. InserMainAction queues an input,
 * Update plays it and marks it in progress, and OnMainActionDone grants its reward, removes its
 * prefab and clears it. Play-state requests go into nextStateId and IsStateDirty.
 */
using UnityEngine;
using System.Collections.Generic;

public class FSM
{

    protected MaoMiObjectInfo mOwner;


    protected bool isStateDirty = false;
    protected bool isinputAction = false;

    //动作的切换规则
    public static Dictionary<uint, MainActionItem> changeActions = new Dictionary<uint, MainActionItem>();





    public bool IsStateDirty
    {
        get { return isStateDirty; }
        set { isStateDirty = value; }
    }

    public bool IsInPutAction
    {
        get { return isinputAction; }
        set { isinputAction = value; }
    }

    /// <summary>
    /// -1 means no state change is pending.
    /// </summary>
    public int nextStateId = -1;
    public int toChangeStateId = -1;

 


    public static MainActionItem GetChangeAction(uint mainId)
    {
        if (changeActions.Count == 0)
        {
            for (uint i = 1; i <= 6; ++i)
            {
                for (uint j = 1; j <= 6; ++j)
                {
                    if (i == j)
                    {
                        continue;
                    }
                    // For example i = 2, j = 5 gives 90000 + 200 + 5 = 90205.
                    uint key = 90000 + i * 100 + j;
                    changeActions.Add(key, new MainActionItem(key, 0));
                }
            }
        }

        // The Dictionary indexer throws KeyNotFoundException for an id outside the generated keys.
        return changeActions[mainId];

    }

    public FSM(MaoMiObjectInfo owner)
    {
        mOwner = owner;

        if (changeActions.Count == 0)
        {
            for (uint i = 1; i <= 6; ++i)
            {
                for (uint j = 1; j <= 6; ++j)
                {
                    if (i == j)
                    {
                        continue;
                    }
                    uint key = 90000 + i * 100 + j;
                    changeActions.Add(key, new MainActionItem(key, 0));
                }
            }
        }

        // Update calls into mIdleFsm, so it must be set before the first Update.
        mIdleFsm = new IdleFSM(this);
        
    }

    public MaoMiObjectInfo getOwner()
    {
        return mOwner;
    }

    public virtual void Init()
    {

        // Destroy removes this same listener, so each Init should be balanced by one Destroy.
        EventDispatcher.AddEventListener<int>("OnUIChangeState", OnChangeState);
    }

    public virtual void Destroy()
    {
        EventDispatcher.RemoveEventListener<int>("OnUIChangeState", OnChangeState);



    }

    public InputActionData inputCacheAction = null;
    public uint inputParam1;
    public uint inputParam2;

    public bool HasInputAction()
    {
        return !isinputAction && inputCacheAction != null;
    }

    public bool isWorking = false;
    public virtual void Update(float deltTime)
    {
        if (isWorking)
        {
            return;
        }

        // Seconds become whole milliseconds by truncation, so 0.0167 s gives 16.
        mOwner.avatarAnimationController.TickAction((int)(deltTime * 1000));
        
        if (!isinputAction)
        {
            mIdleFsm.Update(deltTime);
        }


        // A new action is picked only when the controller reports it is not actioning, so a queued
        // input waits until then.
        if (!mOwner.avatarAnimationController.IsActioning())
        {
            if(HasInputAction())
            {
                mOwner.avatarAnimationController.DealCalsaDexAction(new MainActionItem(inputCacheAction.inputproto.mainActId, inputCacheAction.inputproto.standId), true);
                // This makes HasInputAction false, so the same input is not started again on later
                // frames.
                isinputAction = true;


				// The prop is spawned at the proto's position with zero rotation, and
				// OnMainActionDone removes it by the same name.
				if (inputCacheAction.inputproto.objPrefab != string.Empty)
				{
					Logger.Debug("创建物体 " + inputCacheAction.inputproto.objPrefab);
                    mOwner.modelController.AddPrefab(inputCacheAction.inputproto.objPrefab, inputCacheAction.inputproto.objPos, new Vector3(0, 0, 0));
				}
            }
            else
            {
                mOwner.avatarAnimationController.DealCalsaDexAction(mIdleFsm.GenOneAction(), false);
            }
        }
    }

    public virtual void FixedUpdate()
    {

    }



    /// <summary>
    /// Only one input can be cached at a time; a second call before OnMainActionDone clears it
    /// shows a prompt and returns false, as does an id with no proto.
    /// </summary>
    public bool InserMainAction(uint inputId, uint param1, uint param2)
    {
        if (inputCacheAction != null)
        {
            Logger.Warning("正在输入中");
            PromptShow.Show("请稍后再试！");
            return false;
        }

        //在ori的Action里面去找到一个对应id的Action

        InputActionProto metaData = InputActionProtoManager.instance.Find(inputId);
        if (metaData == null)
        {
            //输入了一个错误的InputAction
            Logger.Error("InputActionProto not find " + inputId);
            return false;
        }

        Logger.Warning("InserMainAction param" + param1 + " ," + param2);
        inputCacheAction = new InputActionData(metaData, param1, param2);


        return true;
    }

    /// <summary>
    /// Rewards and cleanup happen only when the finished action was an input and one is cached, but
    /// isinputAction is reset in every case so idle updates resume.
    /// </summary>
    public void OnMainActionDone(bool _isinput)
    {
        if (_isinput && inputCacheAction != null)
        {
            Logger.Warning("发奖励 param" + inputCacheAction.param1 + " ," + inputCacheAction.param2);
            // In the default unchecked context, uint params above int.MaxValue become negative
            // here.
            Singleton<LocalLogicMgr>.instance.DoReward((int)inputCacheAction.param1, (int)inputCacheAction.param2);

            //移除特殊输入展示物品
            mOwner.modelController.RemovePrefab(inputCacheAction.inputproto.objPrefab);
			inputCacheAction = null;
        }

        isinputAction = false;
    }

    public void EnterPlayState()
    {
        if(inputCacheAction != null)
        {
            PromptShow.Show("请稍后再试！");
            return;
        }

        // A value of 0 or more means a change is already queued, so a second request is refused.
        if(nextStateId >= 0)
        {
            PromptShow.Show("请稍后再试！");
            return;
        }


        IsStateDirty = true;
        this.nextStateId = (int)IdleFSM.MiaoStatus.MiaoStatus_Play;
        EventDispatcher.TriggerEvent("OnUIPlayState", true);
    }

    /// <summary>
    /// Unlike EnterPlayState this has no guards and always clears the pending state.
    /// </summary>
    public void ExitPlayState()
    {
        IsStateDirty = true;
        this.nextStateId = -1;
        EventDispatcher.TriggerEvent("OnUIPlayState", false);
    }


    public IdleFSM mIdleFsm = null;



    public IdleFSM GetIdleFSM()
    {
        return mIdleFsm;
    }

    public void ChangeActionPlay(int index)
    {
        nextStateId = (int)IdleFSM.MiaoStatus.MiaoStatus_Play;
        IsStateDirty = true;
        mIdleFsm.curIdleState.ChangeStandItem(index);
    }

    public void ChangeStandItemSubIndex(int subIndex)
    {
        mIdleFsm.curIdleState.ChangeStandItemSubIndex(subIndex);
    }

    public void OnChangeState(int stateid)
    {
        toChangeStateId = stateid;
    }

}
