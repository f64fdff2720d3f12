/*
 * Shows a popup when the player lacks a currency. The open message sets its text from _Msg,
 * remembers _LParam as the currency id, and shows the popup with its mask catching clicks. The Yes
 * and No button components report through OnComponentCall. Yes closes the popup and opens the
 * store for the remembered id, while No only closes it. The popup starts closed after init.
 */
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI.FSM;
using NL.U3D.UI.WindowFram;

/// <summary>
/// 缺少充值模块
/// </summary>
public class BUIStoreLackCurrencyModule : BUIBaseModule
{

    public Text DescriptionTx;
	
	public ICSoundEFF Mod_SE_NormalBtn;			//Mod_SE_NormalBtn

	public ICSoundEFF Mod_SE_ReturnBtn;			//Mod_SE_ReturnBtn
    private int mCurrencyType;

	// Use this for initialization
	void Start () {
	
	}

    protected override void Awake() 
    {
        base.Awake();
    }

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        // Closing straight after init keeps the popup hidden until an open message arrives.
        CloseUIModule();
    }
    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        switch ((EStoreModuleCallBackType)_HParam)
        {
            case EStoreModuleCallBackType.SMCBT_OpenLackCurrencyWindows:
                if (DescriptionTx != null)
                {
                    DescriptionTx.text = _Msg;
                }
                // Kept for OnClickConfirm, which maps it to a store window.
                mCurrencyType = _LParam;
                OpenUIModule();
                break;
            case EStoreModuleCallBackType.SMCBT_CloseLackCurrencyWindows:
                CloseUIModule();
                break;
            default:
                break;
        }

    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        if (_Who is BUIStoreLackCurrencyYesBtn)
        {
            OnClickConfirm();
        }
        else if (_Who is BUIStoreLackCurrencyNoBtn)
        {
            OnClickCancel();
        }
    }

    public override void CloseUIModule()
    {
        if (MaskPlane != null)
        {
            // The mask stops catching raycasts while the popup is closed so it no longer blocks
            // clicks; OpenUIModule turns this back on.
            MaskPlane.raycastTarget = false;
        }
        base.CloseUIModule();
    }
    public override void OpenUIModule()
    {
        if (MaskPlane != null)
        {
            MaskPlane.raycastTarget = true;
        }
        base.OpenUIModule();
    }
    public void OnClickConfirm()
    {
        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }
        CloseUIModule();

        // Ids 100, 101 and 102 open the coin, diamond and fuel stores, matching the item ids
        // BUIModCurrency reads; any other id only closes the popup.
        switch (mCurrencyType)
        {
            case 100:
                DTRoot.OPEN(EDTWindowType.EDL_MS_CoinStore);
                break;
            case 101:
                DTRoot.OPEN(EDTWindowType.EDT_MS_DiamStore);
                break;
            case 102:
                DTRoot.OPEN(EDTWindowType.EDL_MS_FuelStore);
                break;
            default:
                break;
        }

    }
    public void OnClickCancel()
    {
        if (Mod_SE_ReturnBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBtn);
        }
        CloseUIModule();
    }
}
