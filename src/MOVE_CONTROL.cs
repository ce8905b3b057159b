using UnityEngine;

/// <summary>
/// Holds one shared move target, so every role that calls Update steers toward the same end point;
/// Init replaces it for all.
/// </summary>
public class MOVE_CONTROL
{
    public static Vector3 start = Vector3.zero;
    public static Vector3 end = Vector3.zero;
    public static ushort size = 0;
    public static ushort speed = 0;
    public static void Init(Vector3 start, Vector3 end, ushort size, ushort speed)
    {
        MOVE_CONTROL.start = start;
        MOVE_CONTROL.end = end;
        MOVE_CONTROL.size = size;
        MOVE_CONTROL.speed = speed;
    }

    public static CollisionFlags Update(MaoMiObjectInfo pRole, float deltaTime)
    {
        // Only the flat direction sets facing; the motion passed to Move is the flat direction
        // scaled by speed and deltaTime, with a gravity step.
        Vector3 dir = end - pRole.moveControler.Position;
        Vector3 dirNormalize = dir;
        dirNormalize.y = 0;
        dirNormalize.Normalize();
        Vector3 motion = dirNormalize * speed * deltaTime;

        motion.y -= 9.8f * Time.deltaTime;
        CollisionFlags pReturn = pRole.moveControler.Move(motion);
        pRole.rotaterControler.SetOrientation(Mathf.Atan2(dir.x, dir.z), true);
        return pReturn;
    }
}
