/*
 * Idle state logic. A state's stand items are weighted like StandItem's actions, so one is picked
 * for a limited time and then another. IdleBaseState enters by drawing a stand item and its
 * duration, counts the time down in OnUpdateState, and reports expiry for IdleFSM to re-enter.
 * PlayeState instead plays the stand item and action chosen through ChangeStandItem and
 * ChangeStandItemSubIndex, and ends only when a new stand item is requested.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StateConfig// 整体状态配置信息StandData
{
	public IdleStateProto stateProto;  // 配表 对应的站立项数据
	public List<StandItem> actionItems;  // 站立项数据 

	public int allRandomValue; // 各个stand比值的相加项 

	public StateConfig(IdleStateProto _idlestate)
	{
		stateProto = _idlestate;
		actionItems = new List<StandItem>();
		allRandomValue = 0;
		foreach (IdleStateProto.StateData stateData in stateProto.idleStandDataList.list)
		{
			allRandomValue += (int)stateData.percent;
			// Cumulative thresholds, as in StandItem. Weights 10 and 30 give thresholds 10 and 40,
			// and RandomOneStandItem draws from [0, 40).
			actionItems.Add(new StandItem(stateData, allRandomValue));
		}
	}

	public StandItem RandomOneStandItem()
	{
		int randomValue = UnityEngine.Random.Range(0, allRandomValue);
		foreach (var standitem in actionItems)
		{
			if (randomValue < standitem.percent)
			{
				Logger.Warning("RandomOneStandItem id" + standitem.stateData.standid + " all:" + allRandomValue + " randomValue: " + randomValue + " percent: " + standitem.percent);
			    return standitem;
            }
		}

		return null;
	}
}

public class IdleBaseState
{
	public StateConfig config;

	public StandItem curStandItem; // 当前的 StandItem
	public float curStateLeftTime; // 当前StandData 剩余时间


	public virtual void Init(uint idlestateid)
	{
		IdleStateProto proto = IdleStateProtoManager.instance.Find(idlestateid);
		if (proto == null)
		{
			Logger.Error("IdleStateProto 配置找不到 : {0}!\n", idlestateid);
			return;
		}

		config = new StateConfig(proto);
	}

	public virtual  void OnExsitState()//退出当前状态 exit 
	{
		Logger.Debug("OnExsitState");
	}


	public virtual void OnUpdateState(float deltTime)
	{
		if (curStateLeftTime > deltTime)
		{
			curStateLeftTime -= deltTime;
		}
		else
		{
			curStateLeftTime = 0;
		}
	}

	// 抽取 随机一个状态
	public virtual void OnEnterState()
	{
		Logger.Debug("OnEnterState");
		curStandItem = config.RandomOneStandItem();
		// The stand's duration is in the same units as the deltTime given to OnUpdateState.
		curStateLeftTime = curStandItem.GetDuration();
	}


	public virtual MainActionItem GenOneAction()//产生一个动作
	{
		//随机一个 STAND 项
		//随机一个 ACTION 项
		// start
		return curStandItem.RandomActionItem();
	}

	// 判断是否切换 mainstand
	public virtual bool IsLeftTimeEnd()
	{
		// A small epsilon rather than zero, because OnUpdateState clamps the time to exactly 0.
		return curStateLeftTime < 0.01f;
	}

	// default state not has
	public virtual void ChangeStandItem(int index)
	{

	}

	// default state not has
	public virtual void ChangeStandItemSubIndex(int _subIndex)
	{

	}
}

public class IdleHappyState : IdleBaseState
{

}

public class IdleWeak1State : IdleBaseState
{

}

public class IdleWeak2State : IdleBaseState
{

}

public class PlayeState : IdleBaseState
{
	/// <summary>
	/// Static, so it is shared by every PlayeState and refilled by each Init.
	/// </summary>
	public static List<StandItem> allsubacitons = new List<StandItem>();

	public override void Init(uint idlestateid)
	{
		base.Init(idlestateid);
		allsubacitons.Clear();
		foreach (StandItem sitem in config.actionItems)
		{
			allsubacitons.Add(sitem);
		}
	}


	private bool isEnd = false;
	private int nextIndex = 0;// 下一个播放的动作 
	private int subIndex = 0;// 同一个动作下的随机动作ID索引

	public override void OnExsitState()//退出当前状态 exit 
	{
		Logger.Debug("OnExsitState");
	}

	public override void OnUpdateState(float deltTime)
	{
		if (curStateLeftTime > deltTime)
		{
			curStateLeftTime -= deltTime;
		}
		else
		{
			curStateLeftTime = 0;
		}
	}

	public override void OnEnterState()
	{
		Logger.Debug("OnEnterState index:" + nextIndex);

		isEnd = false;
		// Uses the index chosen by ChangeStandItem, 0 at first. No duration is set, because expiry
		// comes only from isEnd.
		curStandItem = config.actionItems[nextIndex];
	}

	public override MainActionItem GenOneAction()//产生一个动作
	{
		//随机一个 STAND 项
		//随机一个 ACTION 项
		// start
		return curStandItem.actionItems[subIndex];
	}

	public override bool IsLeftTimeEnd()
	{
		return isEnd;
	}

	public override void ChangeStandItem(int index)
	{
		// An index past the end is ignored, and the current stand item keeps playing.
		if (config.actionItems.Count > index)
		{
			nextIndex = index;
			subIndex = 0;
			// Makes IsLeftTimeEnd true, so IdleFSM's next GenOneAction re-enters this state and
			// switches to nextIndex.
			isEnd = true;
		}
	}

	// 切换当前的所有动作中的某一个
	public override void ChangeStandItemSubIndex(int _subIndex)
	{
		if (curStandItem != null)
		{
			subIndex = _subIndex;
			// An index past the end wraps to the first action.
			if (subIndex >= curStandItem.actionItems.Count)
			{
				subIndex = 0;
			}
		}
	}
}
