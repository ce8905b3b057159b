/*
 * Carries one damage result: an amount and a display type. When the critical flag is set, it
 * overrides the stored type with Cretic.
 */
using UnityEngine;

public class DamageInfo
{
    /// <summary>
    /// Damage through Cretic have the values 0 to 3; DamageSymbol sizes its per-type tables as
    /// Cretic plus one, so Cretic must stay last.
    /// </summary>
    public enum DamageType
    {
        Damage,
        Heal,
        Dodeg,
        Cretic,
    }

    private float mFinalDamage;
    private bool mCriticalStrike;
    private DamageType mDamageSymbol;

    public DamageInfo(DamageInfo.DamageType type, float value)
    {
        mDamageSymbol = type;
        mFinalDamage = value;
    }

	public float finalDamage
	{ get { return mFinalDamage; } }

	public bool isCriticalStrikeHit
	{ get { return mCriticalStrike; } }

    public DamageType damageSymbol
    {
        get
        {
            if (isCriticalStrikeHit)
                return DamageType.Cretic;
            return mDamageSymbol;
        }
    }

    public void Dispose()
    {
    }

    public void SetFinalDamage(float damage)
    {
        mFinalDamage = damage;
    }

    public void SetDamageSymbol(DamageType symbol)
    {
        mDamageSymbol = symbol;
    }
}
