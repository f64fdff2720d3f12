/*
 * Fills a single gift panel from ICWebShop.SHOP data in one of two ways. By shop type, it takes
 * the first item whose level range contains the player's highest level and that is not sold out;
 * otherwise it uses one item looked up by ID. Texts, price, icon, decoration images and rank
 * colour come from the chosen Item, and buying sends a PayDataSI built from that Item to
 * BBase.MY.Buy. Closing can open the item's next gift through DTRoot.ROOT before destroying the
 * panel, so gifts can chain. A static list shared by every instance records which types were
 * already requested.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BUISingleGift : MonoBehaviour
{
    //--------------------------------属性方法---------------------------

    //存储显示状态的容器
    private static List<int> mShowStates = new List<int>();
    /// <summary>
    /// 清空显示状态.
    /// </summary>
    public static void ClearShowStates()
    {
        mShowStates.Clear();
    }

    /// <summary>
    /// 请求显示界面.
    /// </summary>
    /// <returns><c>true</c>, if show was requested, <c>false</c> otherwise.</returns>
    /// <param name="_type">Type.</param>
    public static bool RequestShow(int _type)
    {
        // Each type is granted once. RequestShow(3) returns true and records 3; a second
        // RequestShow(3) returns false until ClearShowStates runs.
        if (mShowStates.IndexOf(_type) >= 0)
        {
            return false;
        }

        mShowStates.Add(_type);

        return true;
    }

    //显示礼包道具
    public BUIShowGiftItem ShowGiftItem
    {
        get
        {
            return (m_ShowGiftItem);
        }
        set
        {
            m_ShowGiftItem = value;
        }
    }

    

    #region member

    public int ShopType;

    public ICShopItemInfo Item;

    //标题
    public BUIRockText Caption;
    //描述
    public BUIRockText Desc;
    //价格
    public BUIRockText Price;

    //商品图片
    public ICWebImage ICON;

    //底部装饰提示
    public ICWebImage BottomTip;
    //头部装饰提示
    public ICWebImage TopTip;

    //主色图片组件
    public Image MainForColor;

    //等级颜色组
    public Color[] RankColors;

    //礼包对象
    public Text DebugItem;

    public BUIShowGiftItem m_ShowGiftItem;


    #endregion

    #region Unity methods

    // Use this for initialization
    void Awake()
    {
        // A reference assigned in the inspector takes priority; children are searched only when
        // none was set.
        if (ShowGiftItem == null)
        {
            ShowGiftItem = GetComponentInChildren<BUIShowGiftItem>();
        }
    }

    void Start()
    {
        transform.localScale = Vector3.one;
    }

    #endregion

    /// <summary>
    /// Restores the placeholder caption, empty description and zero price, so any text the chosen
    /// item leaves empty keeps these defaults. Item itself is not reset here.
    /// </summary>
    void Clear()
    {
        if (Caption != null)
        {
            Caption.Text = "快捷礼包";
        }

        if (Desc != null)
        {
            Desc.Text = string.Empty;
        }
        if (Price != null)
        {
            Price.Text = "0.00"+"元";
        }
    }

    public bool ShowShop(int _type)
    {
        Clear();

        ShopType = _type;

        if (ICWebShop.SHOP == null)
        {
            return false;
        }

        // The indexer result is null-checked, and an info whose Count is below 1 is treated as
        // empty.
        ICShopInfo info = ICWebShop.SHOP[ShopType];

        if (info == null || info.Count < 1)
        {
            return false;
        }

        int level = BBase.MY.MyMap.HighestLevel;
        int _id = 0;
        // Items are checked in list order and the level bounds are inclusive. With a highest level
        // of 20, an item ranged 10–20 matches and one ranged 21–30 does not.
        for (int i = 0; i < info.Items.Count; i++)
        {
            if (level >= info.Items[i].levelmin && level <= info.Items[i].levelmax)
            {

                // A non-numeric id leaves _id at 0, and that 0 is then used for the buy-count
                // lookups.
                int.TryParse(info.Items[i].id, out _id);

                if (info.Items[i].max > ICWebShop.SHOP.GetItemBuyCount(_id))
                {
                    Item = info.Items[i];
                    break;
                }
                else if (info.Items[i].max <= ICWebShop.SHOP.GetItemBuyCount(_id))
                {
                    // An item in the level range that is sold out calls Close, which destroys this
                    // panel and may open the item's next gift, and the search ends there.
                    Close(info.Items[i]);
                    return false;
                }
            }
        }

        // Item keeps its value from any earlier call on this panel, so this returns false only
        // when no call has ever set it.
        if (Item == null)
        {
            return false;
        }

        // Clamping negative ranks to 0 keeps the rank colour index below non-negative.
        if (Item.rank < 0)
        {
            Item.rank = 0;
        }

        if (Caption != null && !string.IsNullOrEmpty(Item.caption))
        {
            Caption.Text = Item.caption;
        }

        if (Desc != null && !string.IsNullOrEmpty(Item.desc))
        {
            Desc.Text = Item.desc;
        }
        if (Price != null)
        {
            int _p = (int)Item.price;
            // Prices more than 0.001 above their whole part show one decimal. For example, 12.5
            // shows as 12.5元, while 12.0 or 12.0005 shows as 12元.
            if (Item.price - _p > 0.001f)
            {
                Price.Text = string.Format("{0:N1}"+"元",Item.price);
            }
            else
            {             
                Price.Text = string.Format("{0}元", _p);
            }
             
        }

        if (ICON != null)
        {
            ICON.LoadImage(Item.icon, null);
        }

        if (string.IsNullOrEmpty(Item.res1))
        {
            if (BottomTip != null)
            {
                BottomTip.gameObject.SetActive(false);
            }
        }
        else
        {
            if (BottomTip != null)
            {
                BottomTip.gameObject.SetActive(true);
                // SetNativeSize runs in the load callback, after the image has arrived, so the tip
                // takes the loaded image's own size.
                BottomTip.LoadImage(Item.res1, () =>
                {
                    BottomTip.SetNativeSize();
                });
            }
        }

        if (string.IsNullOrEmpty(Item.res2))
        {
            if (TopTip != null)
            {
                TopTip.gameObject.SetActive(false);
            }
        }
        else
        {
            if (TopTip != null)
            {
                TopTip.gameObject.SetActive(true);
                TopTip.LoadImage(Item.res2, () =>
                {
                    TopTip.SetNativeSize();
                });
            }
        }

        // The colour changes only when the rank is a valid index. With three colours, ranks 0–2
        // apply and rank 3 leaves the current colour in place.
        if (MainForColor != null && RankColors != null && RankColors.Length > 0 && Item.rank < RankColors.Length)
        {
            MainForColor.color = RankColors[Item.rank];
        }

        if (DebugItem != null)
        {
            DebugItem.text = Item.item;
        }

        return true;
    }

    /// <summary>
    /// Looks up one item by ID instead of by type. The same inclusive level check and sold-out
    /// check apply, and the display steps match the type-based overload.
    /// </summary>
    public bool ShowShop(int _ID,bool _IsID)
    {
        Clear();

        ShopType = _ID;

        if (ICWebShop.SHOP == null)
        {
            return false;
        }

        ICShopItemInfo info = ICWebShop.SHOP.GetInfoByID(ShopType);

        if (info == null)
        {
            return false;
        }

        int level = BBase.MY.MyMap.HighestLevel;
        if (level >= info.levelmin && level <= info.levelmax)
        {
            int _id = 0;
            int.TryParse(info.id, out _id);

            if (info.max > ICWebShop.SHOP.GetItemBuyCount(_id))
            {
                Item = info;
            }
            else
            {
                // A sold-out item closes the panel, which may open its next gift. The method then
                // falls through to the Item check below.
                Close(info);
            }
        }

        if (Item == null)
        {
            return false;
        }

        if (Item.rank < 0)
        {
            Item.rank = 0;
        }

        if (Caption != null && !string.IsNullOrEmpty(Item.caption))
        {
            Caption.Text = Item.caption;
        }

        if (Desc != null && !string.IsNullOrEmpty(Item.desc))
        {
            Desc.Text = Item.desc;
        }
        if (Price != null)
        {
            int _p = (int)Item.price;
            if (Item.price - _p > 0.001f)
            {
                Price.Text = string.Format("{0:N1}"+"元", Item.price);
            }
            else
            {             
                Price.Text = string.Format("{0}元", _p);
            }
        }

        if (ICON != null)
        {
            ICON.LoadImage(Item.icon, null);
        }

        if (string.IsNullOrEmpty(Item.res1))
        {
            if (BottomTip != null)
            {
                BottomTip.gameObject.SetActive(false);
            }
        }
        else
        {
            if (BottomTip != null)
            {
                BottomTip.gameObject.SetActive(true);
                BottomTip.LoadImage(Item.res1, () =>
                {
                    BottomTip.SetNativeSize();
                });
            }
        }

        if (string.IsNullOrEmpty(Item.res2))
        {
            if (TopTip != null)
            {
                TopTip.gameObject.SetActive(false);
            }
        }
        else
        {
            if (TopTip != null)
            {
                TopTip.gameObject.SetActive(true);
                TopTip.LoadImage(Item.res2, () =>
                {
                    TopTip.SetNativeSize();
                });
            }
        }

        if (MainForColor != null && RankColors != null && RankColors.Length > 0 && Item.rank < RankColors.Length)
        {
            MainForColor.color = RankColors[Item.rank];
        }
        if (DebugItem != null)
        {
            DebugItem.text = Item.item;
        }

        return true;
    }

    /// <summary>
    /// If the current item's next value is above 0, that gift is opened before this panel is
    /// destroyed.
    /// </summary>
    public void Close()
    {
        if (Item != null && Item.next > 0)
        {
            DTRoot.ROOT.ShowSingleGift(Item.next);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Destroys the panel without opening any next gift.
    /// </summary>
    public void Close(int _Value)
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Used when the search reaches a sold-out item. Unlike Close(), it passes true as a second
    /// argument to ShowSingleGift.
    /// </summary>
    private void Close(ICShopItemInfo _Info)
    {
        if (_Info != null && _Info.next > 0)
        {
            DTRoot.ROOT.ShowSingleGift(_Info.next, true);
        }
        Destroy(gameObject);
    }

    public void BuyCommit()
    {
        if (Item == null || string.IsNullOrEmpty(Item.item))
        {
            return;
        }

        PayDataSI data = new PayDataSI();

        data.GoodName = Item.caption;
        data.GoodCount = 1;
        // The price is cast to int, so a price of 12.5 is sent as 12.
        data.Currence = (int)Item.price;
        data.Desc = string.Empty;
        data.Goods = Item.item;

        BBase.MY.Buy(data);
    }

    public void BuyCommit(int _Value)
    {
        if (Item == null || string.IsNullOrEmpty(Item.item))
        {
            return;
        }

        PayDataSI data = new PayDataSI();

        data.GoodName = Item.caption;
        data.GoodCount = 1;
        data.Currence = (int)Item.price;
        data.Desc = string.Empty;
        data.Goods = Item.item;

        // Unlike BuyCommit(), this overload registers SellBack, so a successful purchase leads to
        // the panel closing.
        data._SellBack = new CALLBACK_OnGetItem(SellBack);

        BBase.MY.Buy(data);
    }

    //购买回调
    private void SellBack(bool _isSellOK, BDItemGroup _ig)
    {
        if (_isSellOK)
        {
            // Close is called by name after one second, leaving the panel on screen for that
            // second.
            Invoke("Close", 1.0f);
        }
    }
}
