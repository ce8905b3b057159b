/*
 * Owns a pool of DamageSymbol objects cloned from the template passed to Init, plus a list per
 * unit id of the symbols showing for that unit. Spawn pops a symbol, stops what the unit already
 * shows and plays the new one. A stopped symbol removes itself from its list and comes back
 * through ReturnPool. Clear stops everything, destroys the pooled objects and drops DamageSymbol's
 * shared tables.
 */
using UnityEngine;
using System.Collections.Generic;

public class DamageSymbolManager : Singleton<DamageSymbolManager>
{
	#region POOL
	private class DamageSymbolPool:StackPool<DamageSymbol>
	{
		public GameObject cloneObject;
		
		protected override DamageSymbol Create ()
		{
			GameObject symbolRes = (GameObject)GameObject.Instantiate(cloneObject);
			symbolRes.SetActive(true);
			symbolRes.transform.localScale = Vector3.one;
			return Utility.RegisterScript<DamageSymbol>(symbolRes);
		}
		
		public override void Dispose ()
		{
			foreach(DamageSymbol symbol in mPools)
			{
				symbol.Destroy();
			}
			
			base.Dispose ();
		}
	}
	#endregion
	
	private Dictionary<int, List<DamageSymbol>> mDamageSymbols = new Dictionary<int, List<DamageSymbol>>();
	private DamageSymbolPool mDamageSymbolPool = new DamageSymbolPool();
	
	private static int sLimit = -1;
	
    public void Init(GameObject _gameobject)
	{
		mDamageSymbolPool.cloneObject = _gameobject;
	}

	public void Spawn(int unit, Transform target, DamageInfo.DamageType damageType, int damage)
	{
		// With sLimit at 0, the loop below stops every symbol the unit already shows, so a unit
		// showing 3 symbols has all 3 stopped before the new one plays.
		if(sLimit == -1)
		{
            sLimit = 0;
		}
		
		// Popping before the stops keeps the new symbol from being one of those just pushed back
		// into the pool.
		DamageSymbol symbol = mDamageSymbolPool.Pop();
		
		if(mDamageSymbols.ContainsKey(unit))
		{
			List<DamageSymbol> symbols = mDamageSymbols[unit];
			// The copy lets each Stop remove itself from the list without disturbing the loop.
			DamageSymbol[] array = symbols.ToArray();
			if(sLimit != -1)
			{
				for(int sindex = 0, smax = array.Length - sLimit; sindex < smax; ++sindex)
				{
					array[sindex].Stop();
				}
			}
			
			symbol.Play(target, damageType, Mathf.RoundToInt(damage), symbols);
			symbols.Add(symbol);
		}
		else
		{
			List<DamageSymbol> symbols = new List<DamageSymbol>(){symbol};
			mDamageSymbols.Add(unit, symbols);
			symbol.Play(target, damageType, Mathf.RoundToInt(damage), symbols);
		}
	}
	
	public void ReturnPool(DamageSymbol damageSymbol)
	{
		mDamageSymbolPool.Push(damageSymbol);
	}
	
	public void Clear()
	{
		foreach(KeyValuePair<int, List<DamageSymbol>> pair in mDamageSymbols)
		{
			DamageSymbol[] array = pair.Value.ToArray();
			for(int sindex = 0; sindex < array.Length; ++sindex)
			{
				array[sindex].Stop();
			}
		}
		mDamageSymbols.Clear();
		mDamageSymbolPool.Dispose();
		DamageSymbol.Clear();
	}
		
	public void Destroy()
	{
		Clear();
	}
}
