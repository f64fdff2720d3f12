/*
 * Item table lookup that turns a numeric id into the string key.
 */
using UnityEngine;

public class BDepot : BCInfo<BDItemInfo>
{
    public static int StarID = 1; //star's ID

	public BDItemInfo GetItemInfoById(int ItemId)
	{
		return this [ItemId.ToString ()];
	}
}
