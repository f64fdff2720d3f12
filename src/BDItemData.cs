using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BDItemData {
	//id,count,name,this is items
	public int ID; //item id 
	public int Count; // count
	public BDItemInfo Info; //输入表数据

	public BDItemData(int _id, int _count) { ID = _id; Count = _count; }
	public BDItemData(int _id, int _count, BDItemInfo _data) { ID = _id; Count = _count; Info = _data; }
	/// <summary>
	/// Falls back to a weight of 1 when there is no info or the weight is not positive.
	/// </summary>
	public float Point { get { if (Info == null || Info.point <= 0) return 1.0f; else return Info.point; } }
}

/// <summary>
/// Holds items by id. Adding an id that is already there sums the counts instead of adding a second
/// entry.
/// </summary>
public class BDItemGroup {
	//save some items,a reward list for drop,or a loot list
	protected Dictionary<int, BDItemData> mItems = new Dictionary<int, BDItemData> ();
	public BDItemGroup() {} //new a list

	public void Clear() { mItems.Clear (); }

	/// <summary>
	/// Adds the item.
	/// </summary>
	/// <param name="_id">Identifier.</param>
	/// <param name="_count">Count.</param>
	public void AddItem(int _id, int _count)
	{
		//already has the item, add count
		if (mItems.ContainsKey (_id)) {
			mItems[_id].Count += _count; 
		}//save the item to list,
		else {
			// The table row is looked up only when an id is first added.
			BDItemInfo info = BBase.DEPOT [_id.ToString ()];
			BDItemData nd = new BDItemData (_id, _count, info);
			mItems.Add (_id, nd);
		}
	}

	//search and return info
	public BDItemData mGetItemByID(int _id) {
		if (mItems.ContainsKey (_id))
			return mItems [_id];
		return null;
	}

	public BDItemData this[int _id] { get { return mGetItemByID (_id); } }

	public int Count { get { return mItems.Count; } }
    //items count

	/// <summary>
	/// Gets the item count.
	/// </summary>
	/// <returns>The item count.</returns>
	/// <param name="_id">Identifier.</param>
	public int GetItemCount(int _id)
	{
		BDItemData dt = mGetItemByID (_id);
		if (dt != null) return dt.Count;
		return 0;
	}

	/// <summary>
	/// The order follows the dictionary's values, which is not sorted by id.
	/// </summary>
	public BDItemData[] AsArry { get { BDItemData[] items = new BDItemData[Count]; mItems.Values.CopyTo (items, 0); return items; } }

	/// <summary>
	/// Parses "id=count" parts such as "12=3;34=1". Parts with no id, or a count that does not
	/// parse, become count 0 and are still added.
	/// </summary>
	public static BDItemGroup CreateFromStr(string _itemlist, char _split = ';')
	{
		BDItemGroup grp = new BDItemGroup();
		if (string.IsNullOrEmpty (_itemlist))
			return grp;
		string[] items = _itemlist.Split (_split);
		for (int i = 0; i < items.Length; i++) {
			int _id = 0;
			int _count = 0;
			int eqidx = items[i].IndexOf('=');
			// The '=' must be at index 1 or later, so a part with no id before it is skipped.
			if(eqidx > 0)
			{
				string _sid = items[i].Substring(0,eqidx);
				string _scount = items[i].Substring(eqidx + 1, items[i].Length -eqidx - 1);
				int.TryParse(_sid, out _id);
				int.TryParse(_scount, out _count);
			}
			if(_id>0)grp.AddItem(_id, _count);
		}
		return grp;
	}

}
