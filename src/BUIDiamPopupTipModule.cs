/*
 * A one-button tip popup that stays closed until told to open. Messages come from CallUIModuleDo
 * or from child components; both reach DealWithMsg. There, _HParam selects the action as a
 * BUIGoodsMsg and _Msg holds the text to show. Component calls are also passed on to the parent
 * window. MaskPlane takes raycasts only while the popup is open.
 */
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;

public class BUIDiamPopupTipModule : BUIBaseModule
{
    public Button    OnConfirmBtn   = null;
    public Text      DescriptionTx  = null;
    public ICSoundEFF Mod_SE_NormalBtn = null;



    protected override void Awake()
    {
        base.Awake();


    }

    // Use this for initialization
    protected void Start()
    {
    }

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data = null)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // Closing right after base initialisation means the popup starts hidden until an open
        // message arrives.
        CloseUIModule();
    }
    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Msg, _HParam, _LParam, _Data);

    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        // The message is handled here first and only then forwarded, so the parent window sees the
        // popup already opened or closed.
        DealWithMsg(_Msg, _HParam, _LParam, _Data);

        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    public void OnClickConfirm() 
    {
        if ( Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }

        CloseUIModule ();

    }

    public override void CloseUIModule()
    {

        // With raycastTarget off, the mask stops catching clicks while the popup is closed;
        // OpenUIModule turns it back on.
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

    void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // Any _HParam value other than the open or close codes falls to the default case and is
        // ignored.
        BUIGoodsData.BUIGoodsMsg tmpMsg = (BUIGoodsData.BUIGoodsMsg)(_HParam);

        switch (tmpMsg)
        {
            case BUIGoodsData.BUIGoodsMsg.uigmPoptipOpen:
                if (DescriptionTx != null)
                {
                    DescriptionTx.text = _Msg;
                }
                OpenUIModule();
                break;
            case BUIGoodsData.BUIGoodsMsg.uigmPoptipClose:
                CloseUIModule();
                break;

            default:
                break;
        }
    }
}
