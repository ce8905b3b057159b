/*
 * Turns UI requests into game-state changes for the local player: buying from the shop, using or
 * dropping bag items, running function buttons, entering and steering play mode, rewards, gold
 * changes and pet recreation. Most actions first check Game.inst.playerInfo or the current state
 * and answer refusals with PromptShow messages. Bag changes go through ItemBagMgr, and gold
 * changes are announced with the OnUIGoldChange event carrying the new total and the signed
 * change.
 */
using UnityEngine;

public class LocalLogicMgr : Singleton<LocalLogicMgr>
{

   
    public LocalLogicMgr()
    {

    }

    public void Init()
    {

    }

    /// <summary>
    /// Gold is deducted and announced before the item is added, so both happen whatever AddItem
    /// returns; only the prompt differs.
    /// </summary>
    public void ReqBuy(ShopItemProto protoData)
    {

        if (Game.inst.Gold < protoData.itemPrice)
        {
            PromptShow.Show("金币不够！");
            return;
        }
         
        Game.inst.Gold -= (int)protoData.itemPrice;
        OnMoneyChange(Game.inst.Gold, -(int)protoData.itemPrice);

        if (Singleton<ItemBagMgr>.instance.AddItem(protoData.itemId, 1))
        {
            PromptShow.Show("购买成功！");
        }
        else
        {
            PromptShow.Show("购买失败！");
        }
    }


    public void OnMoneyChange(int curgold, int changevalue)
    {
        EventDispatcher.TriggerEvent<int, int>("OnUIGoldChange", curgold, changevalue);
    }

    public void ReqRemoveItem(uint itemId)
    {
        Singleton<ItemBagMgr>.instance.DeleteItem(itemId, 1);
    }

    /// <summary>
    /// ItemBagMgr.ReqUseItem returns true for refusals it has already prompted, so this failure
    /// prompt appears only for outright rejections.
    /// </summary>
    public void ReqUseItem(uint itemId)
    {
        if (!Singleton<ItemBagMgr>.instance.ReqUseItem(itemId, 1))
        {
            PromptShow.Show("使用失败！");

        }

    }

    /// <summary>
    /// protoData.param1 picks the function kind. 1 inserts an FSM main action from param2 to
    /// param4. 2 sends OnUIZhiyin with 2 when dabianCount is positive, otherwise with 1 when
    /// xiaobianCount is. 3 starts work through reqWorking. Any other value does nothing.
    /// </summary>
    public void ReqDoFunction(uint functionId)
    {
        if (Game.inst.playerInfo.IsWeak)
        {
            PromptShow.Show("喵喵现在很虚弱哦，请尽快救治！");
            return;
        }


        FunctionProto protoData = FunctionProtoManager.instance.Find(functionId);
        if (protoData == null)
        {
            PromptShow.Show("使用失败！");
            return;
        }

        if (protoData.param1 == 1)
        {
            GameTestState mGameState = Game.inst.CurState as GameTestState;
            if (mGameState != null && mGameState.mainScene.maomiOjectInfo.mFSM.InserMainAction(protoData.param2, protoData.param3, protoData.param4))
            {
                PromptShow.Show("洗澡啦！");
            }
            else
            {
                PromptShow.Show("操作失败！");
            }
           
        }
        else if (protoData.param1 == 2)
        {
            if (Game.inst.playerInfo.dabianCount > 0)
            {
                EventDispatcher.TriggerEvent<int>("OnUIZhiyin", 2);
            }
            else if (Game.inst.playerInfo.xiaobianCount > 0)
            {
                EventDispatcher.TriggerEvent<int>("OnUIZhiyin", 1);
            }
            else
            {
                PromptShow.Show("喵喵现在很干净哦！");
                return;
            }
            
        }
        else if (protoData.param1 == 3)
        {
            Game.inst.playerInfo.reqWorking(protoData.param2, protoData.param3, protoData.param4);
        }
    }

    public void ReqPlayWithMyCalsaDex()
    {
        if (!Game.inst.playerInfo.CanEnterPlay())
        {
            PromptShow.Show("喵喵心情不好哦！");
            return;
        }
        // Play requests need the current state to be a GameTestState; otherwise a prompt is shown
        // instead.
        GameTestState mGameState = Game.inst.CurState as GameTestState;
        if (mGameState != null)
        {
            mGameState.mainScene.maomiOjectInfo.mFSM.EnterPlayState();

        }
        else
        {
            PromptShow.Show("操作频繁！");
        }


    }

    public void ReqExitPlayWithMyCalsaDex()
    {
        GameTestState mGameState = Game.inst.CurState as GameTestState;
        if (mGameState != null)
        {
            mGameState.mainScene.maomiOjectInfo.mFSM.ExitPlayState();

        }
        else
        {
            PromptShow.Show("操作频繁！");
        }



    }

    public void ReqPlay(int index)
    {
        GameTestState mGameState = Game.inst.CurState as GameTestState;
        if (mGameState != null)
        {
            mGameState.mainScene.maomiOjectInfo.mFSM.ChangeActionPlay(index);

        }
        else
        {
            PromptShow.Show("操作频繁！");
        }


    }

    public void ReqPlaySub(int index)
    {

        GameTestState mGameState = Game.inst.CurState as GameTestState;
        if (mGameState != null)
        {
            mGameState.mainScene.maomiOjectInfo.mFSM.ChangeStandItemSubIndex( index);

        }
        else
        {
            PromptShow.Show("操作频繁！");
        }

    }


    public void DoReward(int awardType, int awardValue)
    {
        // Only award types 0 to 3 are passed to ChangeProp; any other type is ignored.
        if (awardType == 0 || awardType == 1 || awardType == 2 || awardType == 3)
        {
            Game.inst.playerInfo.ChangeProp(awardType, awardValue, false);
        }




    }

    public void ReqCleanBian(int type)
    {
        Game.inst.playerInfo.CleanBian(type);
    }

    public void ChangeMoney(int changeValue)
    {
        // Clamps so gold never goes below zero: with 300 gold and a change of -500, the change
        // becomes -300, gold ends at 0 and the event reports -300.
        if (changeValue + Game.inst.Gold < 0)
        {
            changeValue = -Game.inst.Gold;
        }

        Game.inst.Gold += changeValue;

        Singleton<LocalLogicMgr>.instance.OnMoneyChange(Game.inst.Gold, changeValue);
    }

    public void OnAwardAd()
    {
        PromptShow.Show("收看视频 获得奖励");
        ChangeMoney(1000);
    }

    public void Relive()
    {
        if (!Game.inst.playerInfo.IsWeak)
        {
            return;
        }
        Game.inst.playerInfo.OnRelive();


    }

    /// <summary>
    /// Replaces the player's unit info with a fresh one, saves it, then moves to the creation
    /// state.
    /// </summary>
    public void ReCreateCalsaDex()
    {
        Game.inst.playerInfo = new MaoMiUnitInfo();

        Singleton<PlayerPrefsMgr>.instance.SaveUserInfoData(Game.inst.playerInfo);

        Game.inst.changeGameState(new CreateCalsadexState(Game.inst));
    }

}
