/*
 * Shows a one-button notice popup that starts closed after init. The open message puts _Msg into
 * DescriptionTx and shows the popup. A BUIStorePopupTipConfirmBtn component or the close message
 * hides it again. MaskPlane catches raycasts only while the popup is open.
 */
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI.FSM;
using NL.U3D.UI.WindowFram;

public class BUIStorePopupTipModule : BUIBaseModule
{
    public Text DescriptionTx;
        //赋值文本

    public ICSoundEFF Mod_SE_NormalBtn;			//Mod_SE_NormalBtn
        //通用音效


    protected override void Awake() 
    {
        base.Awake();
    }
    // Use this for initialization
	protected void Start () {
	
	}
    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        CloseUIModule();
    }
    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        // Other _HParam values are ignored after the base handling.
        switch ((EStoreModuleCallBackType)_HParam)
        {
            case EStoreModuleCallBackType.SMCBT_OpenConfirmWindows:
                if (DescriptionTx != null)
                {
                    DescriptionTx.text = _Msg;
                }
                OpenUIModule();
                break;

            case EStoreModuleCallBackType.SMCBT_CloseConfirmWindows:
                CloseUIModule();
                break;
        }
    }
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        // Only the confirm button component is handled; any other caller gets just the base
        // handling.
        if (_Who is BUIStorePopupTipConfirmBtn)
        {
            OnClickConfirm();
        }
    }
    public void OnClickConfirm()
    {
        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }
        CloseUIModule();
    }

    public override void CloseUIModule()
    {
        if (MaskPlane != null)
        {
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
}
