/*
 * Builds the weighted action tables that idle animation is picked from. ActionConfig resolves one
 * sub-action row and its two parameters. MainActionItem expands a main action id into its ordered
 * ActionConfig list. StandItem collects the main actions of one stand and turns their weights into
 * running totals, so RandomActionItem can do a weighted pick with one random draw.
 */
using System;
using System.Collections.Generic;

// 动作配置表

public class ActionConfig
{
	public SubActionProto subproto;
	public uint param1;
	public uint param2;

	public ActionConfig(MainActionProto.subActionData ad)
	{
		//SubActionProto 配置
		subproto = SubActionProtoManager.instance.Find((uint)ad.subacid);
		// On a missing row, subproto stays null and both params stay 0.
		if (subproto == null)
		{
			Logger.Error("SubActionProto 配置找不到 : {0}!\n", ad.subacid);
			return;
		}

		param1 = ad.actionParam1;
		param2 = ad.actionParam2;
	}
}

public class MainActionItem
{
	public int standid;
	public StandRandomListProto protoData;
	public MainActionProto config;

	public int percent;   // 进过计算得到的比例

	/// <summary>
	/// Kept in the same order as the proto's actionDataList, which is the order the sub-actions
	/// play in.
	/// </summary>
	public List<ActionConfig> subactions = new List<ActionConfig>();

	public MainActionItem(uint mainacid, int _standid = 0)
	{
		standid = _standid;
		// MainActionProto 配置
		config = MainActionProtoManager.instance.Find(mainacid);
		if (config == null)
		{
			Logger.Error("MainActionProto 配置找不到 : {0}!\n", mainacid);
			return;
		}

		foreach (MainActionProto.subActionData ad in config.actionDataList.list)
		{
			subactions.Add(new ActionConfig(ad));
		}
	}

	/// <summary>
	/// _percent is the running total that StandItem passes in, not this item's own weight.
	/// </summary>
	public MainActionItem(int _standid, StandRandomListProto _protoData, int _percent)
	{
		standid = _standid;
		protoData = _protoData;
		percent = _percent;

		// MainActionProto 配置
		config = MainActionProtoManager.instance.Find((uint)_protoData.mainacid);
		if (config == null)
		{
			Logger.Error("MainActionProto 配置找不到 : {0}!\n", _protoData.mainacid);
			return;
		}

		foreach (MainActionProto.subActionData ad in config.actionDataList.list)
		{
			subactions.Add(new ActionConfig(ad));
		}
	}
}

public class StandItem
{
	public IdleStateProto.StateData stateData;  // 当前站立相关的配置

	public int percent; // 当前 StandItem 的随机值上限（比 allTotalPercent 的上限低）

	public List<MainActionItem> actionItems = new List<MainActionItem>(); // 具体动作配置信息

	public int allTotalPercent = 0; // 全体动作的总比例

	public StandItem(IdleStateProto.StateData _stateData, int _percent)
	{
		stateData = _stateData;
		percent = _percent;
		allTotalPercent = 0;

		// Each entry's percent is the cumulative weight so far. For weights 30, 50, 20 the
		// thresholds are 30, 80 and 100.
		foreach (uint cfgId in stateData.idlist.list)
		{
			StandRandomListProto proto = StandRandomListProtoManager.instance.Find(cfgId);
			if (proto == null)
			{
				Logger.Error("StandRandomListProto 配置找不到 : {0}!\n", cfgId);
				// Stops at the first missing id, so later ids are skipped and allTotalPercent
				// covers only the items added.
				return;
			}

			allTotalPercent += (int)proto.percent;
			actionItems.Add(new MainActionItem(stateData.standid, proto, allTotalPercent));
		}
	}

	// 随机一个 主动作子集
	public MainActionItem RandomActionItem()
	{
		// The int Range excludes its upper bound, so the value is in [0, allTotalPercent). With
		// thresholds 30, 80, 100, a draw of 45 picks the second item. If the total is 0, the draw
		// is 0, and null is returned when no threshold is above 0.
		int randomValue = UnityEngine.Random.Range(0, allTotalPercent);
		foreach (MainActionItem item in actionItems)
		{
			if (randomValue < item.percent)
			{
				Logger.Warning("RandomActionItem all:" + allTotalPercent + " randomValue: " + randomValue + " percent: " + item.percent + " actionname:"
								+  item.config.mainacid);
				return item;
			}
		}

		return null;
	}

	public uint GetDuration()
	{
		return stateData.duration;
	}
}
