/*
 * Store window that wires together the goods shelf, the quantity popup, the shortage prompt and
 * the result tip, and routes messages between them. Init first locates and initialises the four
 * modules, then fills the shelf for the coin shop. Picking a good on the shelf opens the popup
 * with the current shop type. The popup's confirmed count is checked against the local shop
 * manager: it is either bought, with a success tip, or answered with a shortage prompt for the
 * item's currency. Tab buttons switch CurShopType and reload the shelf.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DTStore : NL.U3D.UI.WindowFram.DeskTop
{
    [Header("商店窗口配置：")]
    [Header("音效")]
    public ICSoundEFF Mod_SF_Normal = null;
    public ICSoundEFF Mod_SF_Return = null;

    public BUIStoreGoodsShelfModule StoreGoodsShelfModule;
    public BUIStoreGoodPopupModule StoreGoodPopupModule;
    public BUIStoreLackCurrencyModule StoreLackCurrencyModule;
    public BUIStorePopupTipModule StorePopTipModule;

    /// <summary>
    /// Shop whose goods the shelf shows, and against which purchases are checked and made.
    /// </summary>
    public BShopType CurShopType;


    protected override IEnumerator<int> Init()
    {      
        // The modules are found and initialised before the base Init enumerator is returned.
        InitAllUIModule();

        return base.Init();
    }

    private void OnEnable()
    {
        ICMusicPlayer.PlayMainMenuMusic();
    }

    public void OnChangeTag()
    {
        if (Mod_SF_Normal != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SF_Normal);

        }
    }

   public void OpenDTMain()
    {
        if (Mod_SF_Return != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SF_Return);

        }
        DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
        PlayCloseAnimation();
    }

    public override void InitAllUIModule()
    {
        base.InitAllUIModule();

        // Inspector references take precedence; only missing ones are looked up among the window's
        // modules.
        if (StoreGoodsShelfModule == null)
        {
            StoreGoodsShelfModule = this.GetModuleByType<BUIStoreGoodsShelfModule>();
        }
        if (StoreGoodPopupModule == null)
        {
            StoreGoodPopupModule = this.GetModuleByType<BUIStoreGoodPopupModule>();
        }
        if (StoreLackCurrencyModule == null)
        {
            StoreLackCurrencyModule = this.GetModuleByType<BUIStoreLackCurrencyModule>();
        }

        if (StorePopTipModule == null)
        {
            StorePopTipModule = this.GetModuleByType<BUIStorePopupTipModule>();
        }



        // The four modules are used without null checks, so each must exist in the window by this
        // point.
        StoreGoodsShelfModule.InitBaseMoudle(this, null);
        StoreGoodPopupModule.InitBaseMoudle(this, null);

        StoreLackCurrencyModule.InitBaseMoudle(this, null);
        StorePopTipModule.InitBaseMoudle(this, null);
        // The popup is closed again here, as its own InitBaseMoudle already does, so the store
        // opens with no popup showing.
        StoreGoodPopupModule.CloseUIModule();
        // Each initialisation returns to the coin shop, whatever tab was chosen before.
        CurShopType = BShopType.bstCoinShop;
        UpGoodsShelfState();

    }

    

    public void UpGoodsShelfState()
    {

        if (BBase.LocalShopManager.ShopInfo != null)
        {
            // The dictionary for the current shop is sent to the shelf as BUISInitGoodsData. A
            // missing link logs an error and leaves the shelf as it was.
            Dictionary<int, IShopItemData> tmpShopItemDic = BBase.LocalShopManager.ShopInfo.GetItemDicByShopType(CurShopType);

            if (tmpShopItemDic != null)
            {
                if (StoreGoodsShelfModule != null)
                {
                    StoreGoodsShelfModule.CallModuleDo(string.Empty, BUIStoreMessageDef.BUISInitGoodsData, 0, tmpShopItemDic);
                }
                else
                {
                    Debug.LogError("StoreGoodsShelfModule == null");
                }
            }
            else
            {
                Debug.LogError("tmpShopItemDic is null");
            }
        }
        else
        {
            Debug.LogError("BBase.LocalShopManager.ShopInfo == null");
        }
    }

    /// <summary>
    /// 子界面中的子模块调用
    /// </summary>
    /// <param name="_Who"></param>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {        
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    /// <summary>
    /// 父级界面中的子模块调用
    /// </summary>
    /// <param name="_Who"></param>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void OnModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object _Data)
    {
        base.OnModuleCall(_Who, _Msg, _HParam, _LParam, _Data);
        if (_Who is BUIStoreGoodPopupModule)
        {
            switch (_HParam)
            {
                // _LParam is the confirmed count and _Data the item, both sent by the popup's
                // OnSureClick.
                case BUIStoreMessageDef.BUISReturnShopingCost:
                    {   
                        if (_Data == null)
                        {
                            break;
                        }
                        if (_Data is IShopItemData)//处理购买
                        {
                            IShopItemData tmpShopData = (IShopItemData)_Data;

                            // Buy runs only after CheckCanBuy agrees for the same shop, item and
                            // count.
                            if (BBase.LocalShopManager.CheckCanBuy(CurShopType, tmpShopData.ItemID, _LParam))
                            {

                                BBase.LocalShopManager.Buy(CurShopType, tmpShopData.ItemID, _LParam);

                                // The tip text is a purchase-success message passed straight to
                                // the tip module.
                                StorePopTipModule.CallUIModuleDo("购买成功", BUIStoreMessageDef.BUISOpenPopupTip, 0);

                            }
                            else
                            {
                                string tmpTalkStr = string.Empty;
                                // The prompt text depends on the item's currency. An unlisted
                                // currency leaves the text empty, but the prompt still opens, with
                                // the currency type as its low parameter.
                                switch (tmpShopData.CurrencyType)
                                {                                    
                                    case (int)IMCEnum.EBuyCurrency.COIN:
                                        {
                                            tmpTalkStr = string.Format("当前金币不足，是否前往充值");
                                            break;
                                        }
                                    case (int)IMCEnum.EBuyCurrency.DIAMOND:
                                        {
                                            tmpTalkStr = string.Format("当前钻石不足，是否前往充值");
                                            break;
                                        }
                                    case (int)IMCEnum.EBuyCurrency.ENERGY:
                                        {
                                            tmpTalkStr = string.Format("当前燃料不足，是否前往充值");
                                            break;
                                        }
                                }
                                StoreLackCurrencyModule.CallUIModuleDo(tmpTalkStr, BUIStoreMessageDef.BUISOpenLackCurrency, tmpShopData.CurrencyType);

                                
                            }

                        }

                        break;
                    }
                default:
                    break;
            }
        }

        // This switch runs for every sender, including the popup, but each case checks the sender
        // type itself.
        switch (_HParam)
        {//切换商品类型
            case BUIStoreMessageDef.BUISReturnSelectShopType:
                {
                    if (_Who is BUIStoreTypeButton)
                    {
                       
                        if (_Data != null)
                        {
                            if (_Data is BShopType)//切换商品类型
                            {
                                // Changing tabs reloads the shelf with the new shop's goods.
                                CurShopType = (BShopType)_Data;                           
                                UpGoodsShelfState();

                            }

                        }
                    }                   

                    break;

                }
            case BUIStoreMessageDef.BUISBackShopingGood:
                {//点击购买某个商品
                    if (_Who is BUIStoreGoodsShelfModule)
                    {

                        if (_Data != null)
                        {
                            if (_Data is IShopItemData)
                            {
                                // The popup receives the current shop type as its low parameter
                                // and the chosen item as data.
                                StoreGoodPopupModule.CallModuleDo(string.Empty, BUIStoreMessageDef.BUISOpenGetGoodPopup, (int)CurShopType, _Data);
                            }
                        }
                    }

                    break;
                }
        }
    }

}
