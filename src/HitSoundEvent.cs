/*
 * Ignorable game event that holds a weapon type and a material type; its Execute does nothing.
 */
using UnityEngine;

public class HitSoundEvent : IGameEvent
{
    private int mWeaponType;
    private int mMaterialType;

    public HitSoundEvent(int wt, int mt)
    {
        CanIgnore = true;
        mWeaponType = wt;
        mMaterialType = mt;
    }

    public override void Execute()
    {
    }
}
