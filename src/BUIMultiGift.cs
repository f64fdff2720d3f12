/*
 * Shows a gift-pack shop panel. ShowShop picks a shop by index, and RefreshShopList fills Content
 * with one goods item per entry of ICWebShop.SHOP for that index. An empty result triggers a web
 * connect. TryConnectWeb registers a callback that cancels the pending timeout and refreshes, and
 * it schedules a timeout message after 3 s that offers a retry. mGoodsItems tracks the spawned
 * objects so each refresh destroys the previous ones.
 */
using NL;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 多次礼包
/// </summary>
public class BUIMultiGift : MonoBehaviour {

    public int ShopType;                        //商城类型

    //Top
    public Button OnReturnBtn;                  //关闭礼包界面

    //Content
    public BUIMultiGiftGoodsItem Mod_GoodsItem; //商品物件模板
    public Transform Content;                   //父级物件

    //内容节点
    private List<ICShopItemInfo> mShopItems;       //商城商品列表
    private List<BUIMultiGiftGoodsItem> mGoodsItems = new List<BUIMultiGiftGoodsItem>(); //已生成的商品物件

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    public void OnClickReturnBtn()
    {
        // Closes the panel by destroying its own GameObject.
        Destroy(gameObject);
    }

    public bool ShowShop(int _GiftType)
    {
        //设置商城类型
        ShopType = _GiftType;
        // Negative indices are rejected before any shop lookup.
        if (ShopType < 0)
            return false;

        //刷新商品列表
        if(!RefreshShopList())
            return false;

        // An empty list after refreshing, including a shop with no entries, starts a web connect
        // whose callback refreshes again.
        if (mShopItems.Count <= 0)
        {
            //无商品列表,连接商城
            TryConnectWeb();
        }

        return true;
    }

    public void TryConnectWeb()
    {
        ICWebShop.SHOP.TryConnectWeb(new UnityAction(() =>
        {
            CancelInvoke("ShowWebLinkTip");
            RefreshShopList();
        }));

        // Invoke names the method as a string, and the success callback cancels it by the same
        // name, so both depend on the name ShowWebLinkTip.
        Invoke("ShowWebLinkTip", 3.0f);
    }

    private void ShowWebLinkTip()
    {
        DTRoot.ROOT.ShowMessage(EMessageBoxType.EMBT_Cancel, "连接超时，是否重新连接").SetConfirmCallbackFunc(new UnityAction(() =>
        {
            // Confirming retries, which schedules a fresh 3 s timeout.
            TryConnectWeb();
        }));

    }

    private bool RefreshShopList()
    {
        // Item objects made by an earlier refresh are destroyed before the list is rebuilt.
        foreach (BUIMultiGiftGoodsItem oldItem in mGoodsItems)
        {
            if (oldItem != null)
                Destroy(oldItem.gameObject);
        }
        mGoodsItems.Clear();
        if (mShopItems == null)
            mShopItems = new List<ICShopItemInfo>();
        if (mShopItems.Count > 0)
            mShopItems.Clear();

        //获取商城物品
        ICShopInfo tempShop = ICWebShop.SHOP[ShopType];
        // A missing shop returns false after the old items are already destroyed, so the panel is
        // left empty.
        if (tempShop == null)
            return false;

        if (Mod_GoodsItem == null && Content == null)
            return false;

        foreach (ICShopItemInfo shopItem in tempShop.Items)
        {
            if (shopItem == null)
                continue;

            // Each clone is added to mGoodsItems right after parenting so a later refresh can
            // destroy it; mShopItems receives only entries whose clone was created.
            BUIMultiGiftGoodsItem itemGo = Instantiate<BUIMultiGiftGoodsItem>(Mod_GoodsItem);
            if (itemGo != null)
            {
                itemGo.transform.SetParent(Content);
                mGoodsItems.Add(itemGo);
                itemGo.ShowItem(shopItem);
                mShopItems.Add(shopItem);
            }
        }
        return true;
    }
}
