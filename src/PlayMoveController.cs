/*
 * Move controller variant whose Update, like the base one, does nothing.
 */
using UnityEngine;

//位置管理器
public class PlayMoveController :MoveControler
{
 

    public PlayMoveController(MaoMiObjectInfo entity)
        :
        base(entity)
    {

    }

    public override void Update(float deltaTime)
    {
    }


}
