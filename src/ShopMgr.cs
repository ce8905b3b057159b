/*
 * Groups every ShopItemProto from ShopItemProtoManager into sells by shopClass, keeping the
 * manager's order within each list. Init appends without clearing, so calling it twice lists each
 * item twice.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopMgr : Singleton<ShopMgr>
{
    public Dictionary<byte, List<ShopItemProto>> sells;

    public ShopMgr()
    {
        sells = new Dictionary<byte, List<ShopItemProto>> ();
    }

    public void Init()
    {
        for (int i = 0; i < ShopItemProtoManager.instance.Size; ++i)
        {
			ShopItemProto proto = ShopItemProtoManager.instance.Get(i);
			List<ShopItemProto> itemClass = null ;
            if (sells.TryGetValue(proto.shopClass, out itemClass))
            {
                itemClass.Add(proto);
            }
            else
            {
                itemClass = new List<ShopItemProto>();
                itemClass.Add(proto);
                sells.Add(proto.shopClass, itemClass);
            }
        }
    }
}
