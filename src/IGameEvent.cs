using UnityEngine;

/// <summary>
/// 游戏内,由LuaGameState转发已经处理过的事件
/// </summary>
public abstract class IGameEvent
{
    /// <summary>
    /// 这意味着该event可以在复制时忽略掉
    /// </summary>
    public bool CanIgnore;
    /// <summary>
    /// Each subclass does its whole effect here. Constructors only store arguments.
    /// </summary>
    public abstract void Execute( );
}
