/// <summary>
/// Chooses which idle state is active and returns the next main action to play from it, in the
/// priority order set by the parent FSM's flags. Each state is an IdleBaseState, or a PlayeState
/// for the play status, loaded from its IdleStateProto id. ChangeIdleState always exits the old
/// state before entering the new one. InputActionData pairs an InputActionProto with two
/// parameters.
/// </summary>
public class IdleFSM
{
	public FSM parentFSM; // parent
	
	public enum MiaoStatus
	{
		MiaoStatus_Happy = 0,
		MiaoStatus_Normal,
		MiaoStatus_Weak,
		MiaoStatus_Weak2,
		MiaoStatus_Play,
		MiaoStatus_Sum
	}

	public IdleBaseState curIdleState = null; // 记录当前的状态

	/// <summary>
	/// Indexed by MiaoStatus values, which must stay in step with the Init calls below.
	/// </summary>
	private IdleBaseState[] allStates = new IdleBaseState[(int)MiaoStatus.MiaoStatus_Sum];

	public IdleFSM(FSM _parentFSM)
	{
		parentFSM = _parentFSM;
		Init();
	}

	public void Init()
	{
		// NORMAL 整体动作站位信息
		allStates[(int)MiaoStatus.MiaoStatus_Normal] = new IdleBaseState();
		allStates[(int)MiaoStatus.MiaoStatus_Weak] = new IdleBaseState();
		allStates[(int)MiaoStatus.MiaoStatus_Weak2] = new IdleBaseState();
		allStates[(int)MiaoStatus.MiaoStatus_Happy] = new IdleBaseState();
		allStates[(int)MiaoStatus.MiaoStatus_Play] = new PlayeState();

		// IdleStateProto ids: Happy 1, Normal 2, Weak 3, Weak2 4, Play 5.
		allStates[(int)MiaoStatus.MiaoStatus_Normal].Init(2);
		allStates[(int)MiaoStatus.MiaoStatus_Weak].Init(3);
		allStates[(int)MiaoStatus.MiaoStatus_Weak2].Init(4);
		allStates[(int)MiaoStatus.MiaoStatus_Happy].Init(1);
		allStates[(int)MiaoStatus.MiaoStatus_Play].Init(5);
	}

	// 取得随机的staet
	private IdleBaseState RandomOneIdleState()
	{
		// Not random: the player's unitState is used directly as a MiaoStatus index, so it must
		// lie in 0..4.
		return allStates[Game.inst.playerInfo.unitState];
	}

	// 切换下一个站立的状态
	private void ChangeIdleState(int idleId = -1)
	{
		if (curIdleState != null)
		{
			curIdleState.OnExsitState();
			curIdleState = null;
		}

		// A negative id, such as a nextStateId of -1, falls back to the player's unitState.
		if (idleId >= 0)
		{
			curIdleState = allStates[idleId];
		}
		else
		{
			curIdleState = RandomOneIdleState();
		}
		if (curIdleState == null)
		{
			Logger.Error("RandomOneIdleState");
			return;
		}
		curIdleState.OnEnterState();
	}

	public MainActionItem GenOneAction()
	{
		// Priority: an explicit state change marked dirty, then a queued toChangeStateId (only
		// when no next state and no cached input), then first entry, then an expired stand. Each
		// id is consumed by setting it to -1.
		if (parentFSM.IsStateDirty)
		{
			parentFSM.IsStateDirty = false;
			ChangeIdleState(parentFSM.nextStateId);
			parentFSM.nextStateId = -1;
		}
		else if (parentFSM.toChangeStateId >= 0 && parentFSM.nextStateId < 0 && parentFSM.inputCacheAction == null)
		{
			Logger.Warning("toChangeStateId  ----------- " + parentFSM.toChangeStateId);
			ChangeIdleState(parentFSM.toChangeStateId);
			parentFSM.toChangeStateId = -1;
		}
		else if (curIdleState == null)
		{
		    ChangeIdleState();
		}
				// 如果 stand 的 isLeftTimeOver 为真则更换stand( 随机一个权限高的 stand ; 权限0.权限1 StandItem 高概率)
		else if (curIdleState.IsLeftTimeEnd())
		{
			// 随机一个动作（StandItem）
			ChangeIdleState();
		}

		return curIdleState.GenOneAction();
	}

	// 更新Idle状态
	public void Update(float deltTime)
	{
		if (curIdleState != null)
		{
			curIdleState.OnUpdateState(deltTime);
		}
	}
}

// 输入配置
public class InputActionData
{
	public InputActionProto inputproto;
	public uint param1;
	public uint param2;

	public InputActionData(InputActionProto _inputproto, uint _param1, uint _param2)
	{
		inputproto = _inputproto;
		param1 = _param1;
		param2 = _param2;
	}
}
