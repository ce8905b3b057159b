/*
 * Constant uint ids in two blocks: 1001 to 1009 for item actions such as buying, equipping and
 * selling, and 2001 to 2002 for player events.
 */
using System;
using UnityEngine;

public class LocalStringIndex
{
    // ItemMrg
    public const UInt32 eBuySuccess = 1001u;
    public const UInt32 eBuyFail = 1002u;
    public const UInt32 eEquipSuccess = 1003u;
    public const UInt32 eEquipFail = 1004u;
    public const UInt32 eUnEquipSuccess = 1005u;
    public const UInt32 eUnEquipFail = 1006u;
    public const UInt32 eSellSuccess = 1007u;
    public const UInt32 eSellFail = 1008u;
    public const UInt32 eExistSkill = 1009u;

    // player
    public const UInt32 eGetItem = 2001u;
    public const UInt32 eLearnSkill = 2002u;
	
	
}
