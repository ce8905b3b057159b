/*
 * A weighted progress step that keeps ProgressBase's update behavior and adds nothing of its own.
 */
using UnityEngine;

public class GameServerStateProgress : ProgressBase
{
    public GameServerStateProgress(int weight)
        : base(weight)
    {
    }

    public override void UpdateProgres()
    {
        base.UpdateProgres();
    }
}
