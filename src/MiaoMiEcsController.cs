/*
 * Runtime progress of a main action and its sub-actions. SubActionUnit tracks one sub-action
 * against a randomly drawn limit: time-based (actionType 1) accumulates tick time, and count-based
 * (actionType 2) counts completed plays. MainActionUnit holds the ordered queue, which gets a
 * transition sequence in front when the stand changes. It sets cacheEnd when the current sub-unit
 * reaches its limit, and advances through the queue when the controller asks.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionEvent
{
	public int trrigerTime;  //触发时间
	public int code; //事件类型  1音效
	public List<object> enventParams = new List<object>();
}

public class SubActionUnit
{
	public ActionConfig subConfig; // 子动作配置

	public uint maxProgress;       //总进度
	public uint curProgress;       //当前动作进度

	public SubActionUnit(ActionConfig _subConfig)
	{
		subConfig = _subConfig;

		curProgress = 0;
		// The int Range excludes the upper bound, so params 2 and 5 give 2, 3 or 4. Equal params
		// give exactly that value.
		maxProgress = (uint)UnityEngine.Random.Range((int)subConfig.param1, (int)subConfig.param2);

		if (subConfig.subproto.actionType == 1)
		{
			// Time-based limits are scaled by 1000, so 3 becomes 3000 units of the deltaTime added
			// in TickAction.
			maxProgress *= 1000;
		}
	}

	public void Reset()
	{
		curProgress = 0;
	}

	public string GetActinName()
	{
		return subConfig.subproto.actionName;
	}
	public uint GetActionStartTime()
	{
		// Reversed clips start from endTime, given in percent of the clip like starTime.
		return (uint)(subConfig.subproto.reverseType > 0 ? subConfig.subproto.endTime : subConfig.subproto.starTime);
	}
	public float GetActionSpeed()
	{
		return (subConfig.subproto.reverseType > 0 ? -1f : 1f);
	}
	public byte GetActionWrapMode()
	{
		return subConfig.subproto.wrapMode;
	}
	public byte GetAcType()
	{
		return subConfig.subproto.actionType;
	}

	//动画进度进  判断
	public bool IsAniEnd()
	{
		return curProgress >= maxProgress;
	}

	//根据动作类型相加  当前动作执行进度 (action time  event)

	public void TickAction(int deltTime)
	{
		curProgress += (uint)deltTime;

	}
	public void OnCurActionDone()
	{
		// One call per completed play of the clip.
		curProgress++;

	}
}

public class MainActionUnit
{
	public MainActionItem config; //动作配置
	public SubActionUnit curSubUnit; // 当前的子动作单元

	public int curindex; //子动作单元的列表当前执行到第几个

	/// <summary>
	/// Set when curSubUnit reaches its limit. Sub-units whose actionType is neither 1 nor 2 never
	/// set it, so they replay until interrupted.
	/// </summary>
	public bool cacheEnd; // 这一段动作是否播放完
	public bool isInputAction;



	// 当前动作的子动作队列
	public List<SubActionUnit> subactions = new List<SubActionUnit>();

	public MainActionUnit(MainActionItem _config, byte lastStandId, bool _isInputAction)
	{
		config = _config;
		curindex = 0;
		cacheEnd = false;
		isInputAction = _isInputAction;
		// 代表做动作
		if (config.subactions.Count <= 0)
		{
			Logger.Error("MainActionItem no actions");
			return;
		}

		if (lastStandId > 0 && _config.standid != lastStandId)
		{
			Logger.Warning(" 转换动作 src:" + lastStandId + "  =====> dest:" + _config.standid);
			// The transition action id is 90000 + previous stand × 100 + new stand. For example,
			// from stand 3 to stand 5 it is 90305.
			MainActionItem changeAction = FSM.GetChangeAction((uint)(0 +90000  + lastStandId * 100 + (uint)_config.standid));
			if (changeAction == null)
			{
				Logger.Error("转换动作 error id" + (uint)(0 + 90000 + lastStandId * 100 + (uint)_config.standid));
			}
			else
			{
				foreach (ActionConfig ac in changeAction.subactions)
				{
					subactions.Add(new SubActionUnit(ac));
				}
			}
		}

		foreach (ActionConfig ac in config.subactions)
		{
			subactions.Add(new SubActionUnit(ac));
		}

		curSubUnit = subactions[curindex];

	}

	public bool IsMainActionUnitDone()
	{
		// 并且 subactions 里面的没做完
		if (cacheEnd && curindex >= (subactions.Count - 1))
		{
			return true;
		}

		return false;
	}

	public void Reset()
	{
		curindex = 0;
		cacheEnd = false;

		foreach(SubActionUnit sub in subactions)
		{
			sub.Reset();
		}

		curSubUnit = subactions[curindex];
	}

	// 动工time event 运行完
	public bool IsSubActionUnitDone()
	{
		return cacheEnd;
	}




	public string GetCurAnimationName()
	{
		return (curSubUnit != null ? curSubUnit.GetActinName() : string.Empty);
	}



	// 运行子动作
	public void TickAction(int deltTime)
	{
		if(curSubUnit == null)
        {
			return;
        }

		// subactions 总共需要运行的时间
		if (!IsSubActionUnitDone() && curSubUnit.GetAcType() == 1)
		{
			curSubUnit.TickAction(deltTime);
			cacheEnd = curSubUnit.IsAniEnd();
		}
	}

	// 一次运行完毕 
	public void OnCurActionDone()
	{
		if (curSubUnit == null)
		{
			return;
		}

		if (!IsSubActionUnitDone() && curSubUnit.GetAcType() == 2)
		{
			curSubUnit.OnCurActionDone();

			Logger.Debug("子动作运行完了一次 " + curSubUnit.curProgress + " / " + curSubUnit.maxProgress);

			cacheEnd = curSubUnit.IsAniEnd();
		}
	}

	// 转到下一个子动作unit
	// 进度清0
	// curindex ++
	public void ChangeToNextSubActionUnit()
	{
		if (IsMainActionUnitDone())
		{
			return;
		}
		cacheEnd = false;
		curindex++;
		Logger.Debug("转到下一个自动作 " + curindex + " / " + subactions.Count);
		// curindex stays in range because IsMainActionUnitDone returns early on the last sub-unit.
		curSubUnit = subactions[curindex];
	}
}
