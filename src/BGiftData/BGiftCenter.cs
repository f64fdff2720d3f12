/*
 * Turns BCGiftInfo rows into per-gift item lists keyed by GiftID. Each row's item string and odds
 * string are parsed into ItemData entries paired by position. GetGift rolls each item on its own
 * against its Odds, and GetGiftShowingData returns the whole list. Both build the table on demand
 * when it is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using NL.Message;
using NL;

namespace BGiftData
{
    public class ItemData
    {
        public int ID = 0;
        public int Count = 0;
        public int Odds = 0; // 出现几率0~100
    }
}

public class BGiftCenter : MonoBehaviour
{
    public BCGiftInfo GiftInfo;

    /// <summary>
    /// Rebuilt by InitGiftData; cleared first so a second call replaces it.
    /// </summary>
    public Dictionary<int, List<BGiftData.ItemData>> GiftDic;

	void Start () {
        InitGiftData();
	}


    public void InitGiftData()
    {
        if (GiftDic == null)
        {
            GiftDic = new Dictionary<int, List<BGiftData.ItemData>>();
        }
        GiftDic.Clear();

        if (GiftInfo != null)
        {
            for (int i = 0; i < GiftInfo.Count; ++i)
            {
                IFGift giftData = GiftInfo[i];
                if (giftData != null)
                {
                    List<BGiftData.ItemData> newItemList = ParseGiftData(giftData.ItemGroup, giftData.Odds);
                    if (newItemList != null)
                    {
                        // A GiftID that appears twice makes Dictionary.Add throw
                        // ArgumentException.
                        GiftDic.Add(giftData.GiftID, newItemList);
                    }
                }
            }
        }
    }

    /// <summary>
    /// NLIni splits _itemlist on ';' into key/value pairs, with the key read as the item ID and the
    /// value as the count. Odds are paired with items by position, and items past the end of the
    /// odds list get 100. For example, three items with odds "50;20" get 50, 20 and 100.
    /// </summary>
    private List<BGiftData.ItemData> ParseGiftData(string _itemlist, string _factorlist)
    {
        List<BGiftData.ItemData> itemList = new List<BGiftData.ItemData>();
        NLIni ini_Item = new NLIni(_itemlist, ';');
        KeyValuePair<string, nill>[] itemlst = ini_Item.AsArray;

        int[] odds = CommonFunc.StringTointList(_factorlist, ";", 0);
        
        for (int i = 0; i < itemlst.Length; i++)
        {
            BGiftData.ItemData itemData = new BGiftData.ItemData();

            int itemID = 0;
            int itemCount = 0;
            // A key that is not a number gives ID 0.
            int.TryParse(itemlst[i].Key, out itemID);
            itemCount = itemlst[i].Value.AsInt;

            itemData.ID = itemID;
            itemData.Count = itemCount;

            if (odds != null && i < odds.Length)
            {
                itemData.Odds = odds[i];
            }
            else
            {
                itemData.Odds = 100;
            }

            itemList.Add(itemData);
        }

        return itemList;
    }

    public List<BGiftData.ItemData> GetGift(int _GiftID)
    {
        if (GiftDic == null || GiftDic.Count <= 0)
        {
            InitGiftData();
        }

        List<BGiftData.ItemData> rng = new List<BGiftData.ItemData>();
        // An unknown gift ID gives an empty list.
        if (GiftDic.ContainsKey(_GiftID))
        {
            List<BGiftData.ItemData> itemList = GiftDic[_GiftID];

            foreach (var itemdata in itemList)
            {
                // Random.Range with ints excludes the upper bound, so the roll is 1 to 100. Odds
                // 30 passes on rolls 1 to 30, a 30% chance; 0 never passes and 100 always does.
                int RngNum = Random.Range(1, 101);
                if (itemdata.Odds >= RngNum)
                {
                    // The returned list holds the table's own ItemData objects.
                    rng.Add(itemdata);
                }
            }
        }

        return rng;
    }

    public List<BGiftData.ItemData> GetGiftShowingData(int _GiftID)
    {
        if (GiftDic == null || GiftDic.Count <= 0)
        {
            InitGiftData();
        }

        // Unlike GetGift, an unknown ID here makes the indexer throw KeyNotFoundException. The
        // caller gets the table's own list.
        return GiftDic[_GiftID];
    }
}
