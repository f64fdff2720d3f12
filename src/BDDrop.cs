/*
 * Rolls a loot table. Init parses a semicolon-separated id=count list and a matching list of
 * percent chances into parallel arrays. Each Drop call then rolls every positive id once and
 * gathers the hits into a new item group. AddDrop sets both lists and calls Init itself, so Start
 * then skips it; Drop relies on Init having run first.
 */
using UnityEngine;

public class BDDrop : MonoBehaviour
{
	//list ID=daobiao
	//list format:12;23;34
	public string ItemList = "";
	public string FactorList = "";

	public bool Inited = false;

	protected int[] mItemIDs;
	protected int[] mCounts;
	protected int[] mFactors;

	// Use this for initialization
	void Start () {
		if (!Inited) Init ();
	}
	public void Init()
	{
		DESDropString (ItemList, FactorList, out mItemIDs, out mCounts, out mFactors);
		Inited = true;
	}

	/// <summary>
	/// Drop one time
	/// </summary>
	/// <returns>The drop.</returns>
	public BDItemGroup Drop()
	{
		BDItemGroup grp = new BDItemGroup ();
		for (int i = 0; i < mItemIDs.Length; i++) {
			int item = mItemIDs [i];
			if (item > 0) {
				//if this drop ,add it to the reward group
				float fac = 1.0f;
				// Factors are percentages, so 25 becomes 0.25; an id with no matching factor keeps
				// 1.0.
				if (mFactors.Length > i) fac = mFactors [i] / 100.0f;
				int cnt = 0;
				if (mCounts.Length > i) cnt = mCounts [i];
				if (fac >= 1.0f)
					fac = 99.0f;
				if (NL.NLRandom.Bingo (fac)) {
					grp.AddItem (item, cnt);
				}
			}
		}
		return grp;
	}

	public static BDDrop AddDrop(GameObject _obj, string _itemlist, string _factorlist)
	{
		if (_obj == null) return null;
		BDDrop dropnode = _obj.AddComponent <BDDrop>();
		dropnode.ItemList = _itemlist;
		dropnode.FactorList = _factorlist;
		dropnode.Init ();
		return dropnode;
	}

	public static void DESDropString( string _itemlist, string _factorlist, out int[] _ID, out int[] _COUNT, out int[] _FACTOR)
	{
		NL.NLIni ini = new NL.NLIni (_itemlist, ';');
		var kvps = ini.AsArray;
		_ID = new int[kvps.Length];
		_COUNT = new int[kvps.Length];
		// The factor list is split separately from the item list, so the two can differ in length;
		// Drop checks bounds per index.
		_FACTOR = CommonFunc.StringTointList (_factorlist, ";", 0);
		for(int i =0;i< kvps.Length;i++)
		{
			int id = 0, cnt = 0;
			// A key that fails to parse leaves id 0, which Drop skips.
			int.TryParse(kvps[i].Key, out id);
			cnt = kvps[i].Value.AsInt;
			_ID[i] = id;
			_COUNT[i] = cnt;
		}
	}
}
