/*
 * Ignorable game event that, when executed, asks DamageSymbolManager to show a damage symbol for a
 * unit over a target transform.
 */
using UnityEngine;

public class DamageSymbolEvent : IGameEvent
{
    private int mUnit;
    private Transform targetTransform;
    private DamageInfo.DamageType mDamageType;
    private int mDamage;

    public DamageSymbolEvent(int unit, Transform target, DamageInfo info)
    {
        CanIgnore = true;
        mUnit = unit;
        targetTransform = target;
        // Uses the resolved display type, so a critical hit shows as Cretic. The amount is rounded
        // with Mathf.RoundToInt, which sends halves to even: 12.5 becomes 12 and 13.5 becomes 14.
        mDamageType = info.damageSymbol;
        mDamage = Mathf.RoundToInt(info.finalDamage);
    }

    public DamageSymbolEvent(int unit, Transform target, DamageInfo.DamageType type, int damage)
    {
        CanIgnore = true;
        mUnit = unit;
        targetTransform = target;
        mDamageType = type;
        mDamage = damage;
    }

    public override void Execute()
    {
        DamageSymbolManager.instance.Spawn(mUnit, targetTransform, mDamageType, mDamage);
    }
}
