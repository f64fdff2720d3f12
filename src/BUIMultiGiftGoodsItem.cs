/*
 * Shows one purchasable gift pack. ShowItem fills the icon, caption and price from an
 * ICShopItemInfo. InitItemContent then spawns a BUIMultiGiftGetItem for each reward parsed from
 * the info's item string. BuyShopItem sends the same info to BBase.MY.Buy with SellBackIG as the
 * result callback. The stored mShopItemInfo links these steps, so ShowItem must run before buying.
 */
using NL;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.UI;

/// <summary>
/// 礼包商品物件
/// </summary>
public class BUIMultiGiftGoodsItem : MonoBehaviour {

    public ICWebImage ItemIconImg;      //物品图片

    public Text ItemTitleTx;            //物品标题
    public Text ItemCostTx;             //物品花费

    public Button BuyBtn;               //购买按钮
    public BUIMultiGiftGetItem Mod_GetItem; //获得物件内容
    public Transform Content;           //父级物件

    private ICShopItemInfo mShopItemInfo;   //商品信息

    private List<BUIMultiGiftGetItem> mShopItemContent; //商品内容列表


	// Use this for initialization
	void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public bool ShowItem(ICShopItemInfo _ShopItemInfo)
    {
        // The info is stored before the null check, so a null call also leaves BuyShopItem with
        // nothing to buy.
        mShopItemInfo = _ShopItemInfo;
        if (mShopItemInfo == null)
            return false;

        if (!gameObject.activeInHierarchy)
            gameObject.SetActive(true);

        if (ItemIconImg != null)
        {
            // The icon loads from the info's icon field through ICWebImage.
            ItemIconImg.LoadImage(mShopItemInfo.icon);
        }

        if (ItemTitleTx != null)
        {
            ItemTitleTx.text = _ShopItemInfo.caption;
        }

        if (ItemCostTx != null)
        {
            ItemCostTx.text = _ShopItemInfo.price.ToString();
        }

        // As with the reward entries, the local transform is reset so the clone sits at its
        // parent's origin at unit size.
        transform.localEulerAngles = Vector3.zero;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;


        // Runs last so the reward list is rebuilt from the info just stored.
        InitItemContent();

        return true;
    }

    public void BuyShopItem()
    {
        // A pack with an empty item string cannot be bought.
        if (mShopItemInfo == null || string.IsNullOrEmpty(mShopItemInfo.item))
            return;

        PayDataSI _tmpSI = new PayDataSI();
        _tmpSI.GoodName = mShopItemInfo.caption;
        // Always one unit; the price field is cast to int for Currence.
        _tmpSI.GoodCount = 1;
        _tmpSI.Currence = (int)mShopItemInfo.price;
        _tmpSI.Desc = string.Empty;
        _tmpSI.Goods = mShopItemInfo.item;
        // SellBackIG is the callback that receives the result of this purchase.
        _tmpSI._SellBack = new CALLBACK_OnGetItem(SellBackIG);
        BBase.MY.Buy(_tmpSI);
    }

    private void InitItemContent()
    {

        if (mShopItemContent == null)
            mShopItemContent = new List<BUIMultiGiftGetItem>();

        // Rewards from a previous ShowItem are destroyed first, so repeated calls don't stack
        // entries.
        if (mShopItemContent.Count > 0)
        {
            foreach (BUIMultiGiftGetItem tmpItem in mShopItemContent)
            {
                Destroy(tmpItem.gameObject);
            }
            mShopItemContent.Clear();
        }

        if (mShopItemInfo == null && Mod_GetItem == null && Content == null)
            return;

        // The item string is split into entries by ';'; a null group ends the build with no
        // rewards shown.
        BDItemGroup ig = BDItemGroup.CreateFromStr(mShopItemInfo.item, ';');
        if (ig == null)
            return;

        foreach (BDItemData ri in ig.AsArry)
        {
            if (ri == null)
                continue;

            // Each non-null entry gets its own clone showing that entry's ID and Count.
            BUIMultiGiftGetItem itemGo = Instantiate<BUIMultiGiftGetItem>(Mod_GetItem);
            if (itemGo != null)
            {
                itemGo.transform.SetParent(Content);
                itemGo.ShowItem(ri.ID, ri.Count);
                mShopItemContent.Add(itemGo);
            }
        }
    }
    /// <summary>
    /// 物件列表回调
    /// </summary>
    /// <param name="_Data"></param>
    /// <param name="_IsSellOK"></param>
    /// <param name="_Msg"></param>
    private void SellBack(PayData _Data, bool _IsSellOK, string _Msg)
    {
        if (_IsSellOK)
        {

        }
        else
        {
            //购买失败
        }
    }

    /// <summary>
    /// 物件组回调
    /// </summary>
    /// <param name="_IsSellOK"></param>
    /// <param name="_ig"></param>
    private void SellBackIG(bool _IsSellOK, BDItemGroup _ig)
    {
        if (_IsSellOK)
        {

        }
        else
        {
            //购买失败

        }
    }

}
