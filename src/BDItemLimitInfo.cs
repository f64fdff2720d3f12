/*
 * One limit row: a VIP level and its id=count cap string.
 */
using UnityEngine;

public class BDItemLimitInfo : IFRoot {
	public int 	ID;
	public int 	VipLv;
	public string ItemLimitCount;
}
