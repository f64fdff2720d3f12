/*
 * Prices and buys items listed in BShopInfo, paying from BBase.MY.MyBag in each row's currency
 * item. CheckCanBuy compares the bag count with UnitPrice times the quantity. Buy repeats that
 * check, maps the ItemID to the ID that is given to the player, spends the currency, and adds
 * items only if UseItem succeeds. In debug mode, holding LeftControl bypasses the check.
 */
using UnityEngine;
using NL.Message;

public class BShopManager : MonoBehaviour {
    public BShopInfo ShopInfo;

    /// <summary>
    /// Returns the unit price with its currency type, or -1 for both when there is no ShopInfo or
    /// the row is null.
    /// </summary>
    public int GetCost(BShopType _ShopType, int _ItemID, out int CurrencyType)
    {
        if (ShopInfo != null)
        {
            IShopItemData itemData = ShopInfo.GetItemDicByShopType(_ShopType)[_ItemID];
            if (itemData != null)
            {
                CurrencyType = itemData.CurrencyType;
                return itemData.UnitPrice;
            }
        }

        CurrencyType = -1;
        return -1;
    }

    public bool CheckCanBuy(BShopType _ShopType, int _ItemID, int _ItemCount)
    {
        // 调试模式下按住LeftCtrl时购买不限制。
        if (BBase.DEBUG && Input.GetKey(KeyCode.LeftControl))
        {
            return true;
        }

        if (ShopInfo != null)
        {
            IShopItemData itemData = ShopInfo.GetItemDicByShopType(_ShopType)[_ItemID];
            if (itemData != null)
            {
                int currentVal = BBase.MY.MyBag.GetItemCount(itemData.CurrencyType);
                // For example, price 30 for 3 items needs at least 90 of the currency.
                if (currentVal >= itemData.UnitPrice * _ItemCount)
                {
                    return true;
                }
            }
        }

        return false;
    }

    public void Buy(BShopType _ShopType, int _ItemID, int _ItemCount)
    {
        if (ShopInfo != null)
        {
            IShopItemData itemData = ShopInfo.GetItemDicByShopType(_ShopType)[_ItemID];
            if (itemData != null)
            {
                int currentVal = BBase.MY.MyBag.GetItemCount(itemData.CurrencyType);
                if(BBase.DEBUG && Input.GetKey(KeyCode.LeftControl))
                {
                    // Only the check is bypassed; UseItem still charges the real bag, and its
                    // result decides whether items are added.
                    currentVal = 9999;
                }
                if (currentVal >= itemData.UnitPrice * _ItemCount)
                {
                    // For example, ID 1500 becomes 607, and ID 12345 becomes 123 by integer
                    // division. A result of the first rule is at most 1106, so the second rule
                    // never applies after it.
                    if (1000 <= _ItemID && _ItemID < 2000)
                    {
                        _ItemID -= 893;
                    }
                    
                    if (_ItemID > 10000)
                    {
                        _ItemID = _ItemID / 100;
                    }
                    if (BBase.MY.MyBag.UseItem(itemData.CurrencyType, itemData.UnitPrice * _ItemCount))
                    {
                        BBase.MY.AddItem(_ItemID, _ItemCount, 1);
                    }
                }
            }
        }
    }

}
