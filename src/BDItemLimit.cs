/*
 * Builds a table of item caps for each VIP level from the loaded rows. Each row's ItemLimitCount
 * string is parsed as semicolon-separated id=count pairs and stored under that row's VipLv.
 * GetItemLimitCount builds the table on first use if Start has not done so yet.
 */
using System.Collections.Generic;
using NL;
using UnityEngine;

public class BDItemLimit : BCInfo<BDItemLimitInfo> {

	private Dictionary<int, Dictionary<int, int>> mItemLimitDic;

	void Awake ()
	{
	}
	
	protected override void Start ()
	{
		base.Start ();
		InitItemLimitDic ();
	}

	private void InitItemLimitDic()
	{
		if(mItemLimitDic == null)
		{
			mItemLimitDic = new Dictionary<int, Dictionary<int, int>>();
		}
		mItemLimitDic.Clear ();
		if(mList != null)
		{
			foreach(KeyValuePair<string, BDItemLimitInfo> _info in mList)
			{
				if(_info.Value != null)
				{
					Dictionary<int, int> InfoDic = ParseItemLimitData(_info.Value.ItemLimitCount);
					if(InfoDic != null)
					{
						// Each VipLv must be unique across rows, since Add throws on a repeated
						// key.
						mItemLimitDic.Add(_info.Value.VipLv, InfoDic);
					}
				}
			}
		}
	}

	private Dictionary<int, int> ParseItemLimitData(string _itemlist)
	{
		Dictionary<int, int> mItemLimitCountDic = new Dictionary<int, int>();
		NL.NLIni ini = new NL.NLIni (_itemlist, ';');
		var kvps = ini.AsArray;
		for(int i = 0; i < kvps.Length; i++)
		{
			int id = 0, cnt = 0;
			int.TryParse(kvps[i].Key, out id);
			cnt = kvps[i].Value.AsInt;
			// An unparseable key becomes id 0, and a repeated id within one row makes Add throw.
			mItemLimitCountDic.Add(id, cnt);
		}
		return mItemLimitCountDic;
	}

	/// <summary>
	/// Gets the item limit count.
	/// </summary>
	/// <returns>The item limit count.</returns>
	/// <param name="_VipLv">vip等级.</param>
	/// <param name="_ItemId">Item identifier.</param>
	public int GetItemLimitCount(int _VipLv, int _ItemId)
	{
		// -1 is returned when the level or the item is absent from the table.
		int ret = -1;
		if(mItemLimitDic == null)
		{
			InitItemLimitDic();
		}
		if(mItemLimitDic != null && mItemLimitDic.ContainsKey(_VipLv) && mItemLimitDic[_VipLv] != null && mItemLimitDic[_VipLv].ContainsKey(_ItemId))
		{
			ret = mItemLimitDic[_VipLv][_ItemId];
		}
		return ret;
	}
}
