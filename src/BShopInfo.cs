/*
 * Regroups the BCInfo shop rows into one dictionary per ShopType, keyed by ItemID. Start runs the
 * base setup first, then ReadShopData. GetItemDicByShopType returns null for a type with no rows.
 */
using UnityEngine;
using System.Collections.Generic;
using NL.Message;

public class BShopInfo : BCInfo<IShopItemData>
{
    public Dictionary<BShopType, Dictionary<int, IShopItemData>> ShopDic;

    protected override void Start()
    {
        base.Start();
        ReadShopData();
    }

    public Dictionary<int, IShopItemData> GetItemDicByShopType(BShopType _ShopType)
    {
        if (ShopDic != null && ShopDic.ContainsKey(_ShopType))
        {
            return ShopDic[_ShopType];
        }

        return null;
    }

    protected void ReadShopData()
    {
        if (ShopDic == null)
        {
            ShopDic = new Dictionary<BShopType, Dictionary<int, IShopItemData>>();
        }

        // A repeated ItemID within one shop type makes Dictionary.Add throw. ShopDic is not
        // cleared, so a second ReadShopData call throws on the first row.
        for (int i = 0; i < Count; ++i)
        {
            // The row's integer ShopType is cast to the enum without a range check.
            BShopType stype = (BShopType)this[i].ShopType;
            if (!ShopDic.ContainsKey(stype))
            {
                Dictionary<int, IShopItemData> newList = new Dictionary<int, IShopItemData>();

                newList.Add(this[i].ItemID, this[i]);

                ShopDic.Add(stype, newList);
            }
            else
            {
                ShopDic[stype].Add(this[i].ItemID, this[i]);
            }
        }
    }
}
