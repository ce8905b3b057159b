/*
 * Holds an item id, its count and its ItemProto data.
 */
using UnityEngine;

public class ItemInfo
{
	public uint itemId;
	public uint itemNum;
	public ItemProto protoData;
	public ItemInfo ()
	{

	}

}
