/*
 * Runs the diamond store window, which looks up its currency, goods shelf, VIP level and two popup
 * tip modules in InitAllUIModule before the base Init runs. When the shelf reports a choice,
 * OnUIModuleCall shows a mask panel and, if the network is reachable, passes the purchase to
 * BBase.MY.Buy with an iOS or Android completion callback; without a network it shows a tip. The
 * callbacks refresh the VIP or currency module and dismiss the web tip. The iOS callback also
 * hides the mask and shows a success or failure message.
 */
using UnityEngine;
using System.Collections.Generic;
using NL.U3D;
using NL.U3D.UI.WindowFram;
using UnityEngine.UI;
using SDKConection;

public class DTDiamStore : DeskTop
{
    BUIModCurrency CurrencyMod;
    BUIGoodsShelfModule GoodShelfMod;
    BUIShowVIPLevelModule GoodVIPMod;
    BUIDiamPopupTipModule PopupTipMod;
    BUIDiamWebPopupTipModule WebPopTipMod;

    public Image MaskEventPanel;                    //替换原生界面的动画效果

    public ICSoundEFF Mod_SE_NormalBt;        //正常按钮音效
    public ICSoundEFF Mod_SE_ReturnBt;        //返回按钮音效

    protected override IEnumerator<int> Init()
    {
        InitAllUIModule();
        return base.Init();
    }

    /// <summary>
    /// Refreshes the currency display with code 1 on every enable. Until InitAllUIModule has found
    /// the module the field is null and nothing happens.
    /// </summary>
    void OnEnable()
    {
        if (CurrencyMod != null)
        {
            CurrencyMod.CallUIModuleDo("", 1);
        }
    }

    public override void InitAllUIModule()
    {
        // The mask starts hidden. It is shown when a purchase starts, and in this file only the
        // iOS callback hides it again.
        if(MaskEventPanel!=null)
            MaskEventPanel.gameObject.SetActive(false);

        //初始化各各小模块
        base.InitAllUIModule();
        // Modules are looked up after base.InitAllUIModule. Any module the window lacks stays
        // null, and each later use checks for that.
        CurrencyMod = GetModuleByType<BUIModCurrency>();
        GoodShelfMod = GetModuleByType<BUIGoodsShelfModule>();
        GoodVIPMod = GetModuleByType<BUIShowVIPLevelModule>();
        PopupTipMod = GetModuleByType<BUIDiamPopupTipModule>();
        WebPopTipMod = GetModuleByType<BUIDiamWebPopupTipModule>();

        if (CurrencyMod != null)
        {
            CurrencyMod.InitBaseMoudle(this);
            CurrencyMod.CallUIModuleDo(string.Empty, 1);
        }
        if (GoodShelfMod != null)
        {
            // The shelf gets the diamond goods list as its init data; the other modules get none.
            IFMarkGoods[] param = BBase.Market.GetGoodsList(GoodsType.gtDiamond).ToArray();
            GoodShelfMod.InitBaseMoudle(this, param);
        }
        if (GoodVIPMod != null)
        {
            GoodVIPMod.InitBaseMoudle(this);
            GoodVIPMod.CallUIModuleDo(string.Empty, 1);
        }
        if(PopupTipMod!=null)
        {
            PopupTipMod.InitBaseMoudle(this);
        }

        if (WebPopTipMod != null)
        {
            WebPopTipMod.InitBaseMoudle(this);
        }
    }

    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam = 0, params object[] _Data)
    {
        // Only a goods shelf module starts a purchase, and _Msg carries the goods identifier.
        // Every call, from any sender, is still passed to the base handler at the end.
        if(_Who!=null && _Who is BUIGoodsShelfModule)
        {
            
            if (MaskEventPanel != null)
                MaskEventPanel.gameObject.SetActive(true);

            if(Application.internetReachability != NetworkReachability.NotReachable)
            {
                //向SDK请求购物功能
                if (BBase.MY != null)
                {
                    // On iOS the identifier goes straight to Buy. On other platforms the goods are
                    // looked up first, and an unknown identifier skips the purchase.
                    if (Application.platform == RuntimePlatform.IPhonePlayer)           // IOS平台
                    {
                        BBase.MY.Buy(_Msg, new SellBack_DiamStore(OnSellerBackIOS));
                    }
                    else                      // Android平台
                    {
                        IFMarkGoods goods = BBase.Market.GetGoods(_Msg);
                        if (!object.ReferenceEquals(goods, null))
                        {
                            // The non-iOS request is built from the goods' exchange value and cost
                            // rather than from the identifier.
                            PayDataSI payData = PayDataSI.DiamiondData(goods.ExchangeValue, goods.Cost, new CALLBACK_OnGetItem(OnSellerBackAndroid));
                            BBase.MY.Buy(payData);
                        }
                    }
                }
                
            }
            else//没网络 提示
            {
                // This window uses code 3 on the popup tip module to show a text message.
                if (PopupTipMod != null)
                    PopupTipMod.CallUIModuleDo("未连接到网络，请确认网络连接", 3);
            }
            
                
        }
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    /// <summary>
    /// SDK 购物 反馈
    /// </summary>
    public void OnSellerBackAndroid(bool IsSellingOK, BDItemGroup _ig)
    {
        if(IsSellingOK)
        {
            if (GoodVIPMod != null)
            {
                GoodVIPMod.CallUIModuleDo(string.Empty, 1);
            }
        }
        else
        { 
        }
        //刷新购物界面
        
        if(WebPopTipMod!=null)
        {
            WebPopTipMod.CallUIModuleDo(string.Empty, 6);
        }
    }

	public void OpenDTMain()
    {
        if (Mod_SE_ReturnBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBt);            //操作成功播放音效
        }
		
		DTRoot.OPEN(EDTWindowType.EDT_LastWindow);
	}

    /// <summary>
    /// iOS completion handler. It dismisses the web tip, hides the mask and refreshes currency,
    /// then shows either the SDK's message on failure or a fixed success text on success.
    /// </summary>
    public void OnSellerBackIOS(string IdentityID, bool IsSellingOK, string Msg)
    {
        if (WebPopTipMod != null)
        {
            WebPopTipMod.CallUIModuleDo(string.Empty, 6);
        }
        if (MaskEventPanel != null)
            MaskEventPanel.gameObject.SetActive(false);
        if (CurrencyMod != null)
        {
            CurrencyMod.CallUIModuleDo(string.Empty, 1);
        }
        if (IsSellingOK == false)
        {
            if (PopupTipMod != null)
            {
                PopupTipMod.CallUIModuleDo(Msg, 3);
            }
        }
        else
        {
            if (PopupTipMod != null)
            {
                PopupTipMod.CallUIModuleDo( "购买成功", 3);
            }
        }
                 
        Debug.Log("-=<<" + Msg + ">>=-");
    }

    /// <summary>
    /// Overload taking PayData instead of BDItemGroup, with the same behaviour. When a delegate is
    /// built from the method group, the overload whose signature matches is the one bound.
    /// </summary>
    public void OnSellerBackAndroid(PayData Data, bool IsSellingOK, string Msg)
    {
        if (IsSellingOK)
        {
            if (GoodVIPMod != null)
            {
                GoodVIPMod.CallUIModuleDo(string.Empty, 1);
            }
        }
        else
        {
           
        }
        //刷新购物界面

        if (WebPopTipMod != null)
        {
            WebPopTipMod.CallUIModuleDo(string.Empty, 6);
        }
    }
}
