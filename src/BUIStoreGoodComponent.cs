/*
 * Shows one shop entry. OnInit takes an IShopItemData, and InitGoodData fills in the price, the
 * name, the currency icon and the item icon from the depot item table. OnBuy hands the entry back
 * to the enclosing goods shelf module with BUISBackShopingGood. Icons load through
 * BResourcesManager callbacks, so the sprites and the big/small layout can change after
 * InitGoodData returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIStoreGoodComponent : BUIBaseComponent
{

    public int ItemId;

    public Image CurrencyIcon;
    public Text GoodCostText;

    public Image BG_BigIcon;
    public Image ItemIcon;

    public Text NameText;

    /// <summary>
    /// Entry shown by this component. It is set only in OnInit when the data is an IShopItemData,
    /// and OnBuy sends it as it is.
    /// </summary>
    public IShopItemData CurGoodData;

    public ICSoundEFF Mod_Sound_Select = null;

    /// <summary>
    /// Shelf module cast from m_ParentModule in OnInit; the explicit cast throws if the parent is a
    /// module of another type.
    /// </summary>
    private BUIStoreGoodsShelfModule ParentModule;


    public BUIStoreGoodComponent()
    {
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }

    public override void OnInit(BUIBaseModule _ParentModule, object _Data)
    {
        base.OnInit(_ParentModule, _Data);

        if (_Data != null)
        {
            if (_Data != null)
            {
                // Data of any other type is ignored, and the earlier entry and its display stay
                // unchanged.
                if (_Data is IShopItemData)
                {
                    CurGoodData = (IShopItemData)_Data;

                    if (ParentModule == null)
                    {
                        ParentModule = (BUIStoreGoodsShelfModule)m_ParentModule;
                    }

                    InitGoodData();

                }
            }
        }
    }

    /// <summary>
    /// Falls back to the nearest BUIStoreGoodsShelfModule ancestor when OnInit set no parent. It
    /// then passes CurGoodData, which is still null if OnInit never received an IShopItemData.
    /// </summary>
    public void OnBuy()
    {
        if (Mod_Sound_Select != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_Sound_Select);

        }
        if (m_ParentModule == null)
        {
            m_ParentModule = GetComponentInParent<BUIStoreGoodsShelfModule>();
        }
        m_ParentModule.OnComponentCall(this, string.Empty, BUIStoreMessageDef.BUISBackShopingGood, 0, (object)CurGoodData);

    }

    /// <summary>
    /// IsBig hides ItemIcon so only the large background art shows; otherwise ItemIcon is switched
    /// on as well.
    /// </summary>
    public void SetTypeState(bool IsBig)
    {
        if (IsBig)
        {
            ItemIcon.gameObject.SetActive(false);
            BG_BigIcon.gameObject.SetActive(true);
        }
        else
        {
            ItemIcon.gameObject.SetActive(true);
            BG_BigIcon.gameObject.SetActive(true);
        }
    }

    public void InitGoodData()
    {
        if (CurGoodData != null)
        {
            if (GoodCostText != null)
            {
                GoodCostText.text = CurGoodData.UnitPrice.ToString();
            }


            ItemId = CurGoodData.ItemID;
            // Item record for this entry; the name and icon steps below are skipped when this
            // lookup gives null.
            var tmpItemInfo = BBase.DEPOT.GetItemInfoById(ItemId);


            if (CurrencyIcon != null)
            {
                // The currency icon comes from the item whose id is CurrencyType * 1000, so
                // currency type 2 reads item 2000.
                BResourcesManager.GetCloneRes("Icon", BBase.DEPOT.GetItemInfoById(CurGoodData.CurrencyType * 1000).res, (_Data) =>
                {
                    Sprite icon = _Data.GetRes<Sprite>();
                    if (icon != null)
                    {
                        CurrencyIcon.sprite = icon;
                    }

                }
                                                 );
            }


            if (NameText != null && tmpItemInfo != null)
            {
                NameText.text = tmpItemInfo.name;
            }

            // Both images are required because every branch ends in SetTypeState, which touches
            // each of them.
            if (ItemIcon != null && BG_BigIcon != null && tmpItemInfo != null)
            {
                // The id range picks the layout: 1–999 and above 10000 use the small ItemIcon, and
                // 1000–9999 use the big background. Id 10000 and ids of 0 or less match no branch
                // and load no icon. Example: id 1500 fills BG_BigIcon and calls
                // SetTypeState(true).
                if (0 < tmpItemInfo.id && tmpItemInfo.id < 1000)
                {
                    BResourcesManager.GetCloneRes("Icon", tmpItemInfo.res, (_Data) =>
                     {
                         Sprite icon = _Data.GetRes<Sprite>();
                         if (icon != null)
                         {
                             ItemIcon.sprite = icon;
                         }
                         // Runs even when no sprite came back, so the visibility still follows the
                         // id range.
                         SetTypeState(false);
                     }
                     );
                }
                else if (1000 <= tmpItemInfo.id && tmpItemInfo.id < 10000)
                {
                    BResourcesManager.GetCloneRes("Icon", tmpItemInfo.res, (_Data) =>
                     {
                         Sprite icon = _Data.GetRes<Sprite>();
                         if (icon != null)
                         {
                             BG_BigIcon.sprite = icon;
                         }
                         SetTypeState(true);
                     }
                     );
                }
                else if (10000 < tmpItemInfo.id)
                {
                    BResourcesManager.GetCloneRes("Icon", tmpItemInfo.res, (_Data) =>
                    {
                        Sprite icon = _Data.GetRes<Sprite>();
                        if (icon != null)
                        {
                            ItemIcon.sprite = icon;
                        }
                        SetTypeState(false);
                    }
                    );
                }
            }
        }
    }
}
