/// <summary>
/// 领地界面 确认挂机弹窗
/// </summary>
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI;
using NL.U3D.UI.WindowFram;

/// <summary>
/// Popup confirming that fighting should start on a zone's usable map. On confirm it calls
/// GoOutlineFighting and turns the returned code into a message for the parent window.
/// </summary>
public class BUILigeanceConfirmOnhookMod : BUIBaseModule
{
    #region public

    /// <summary>
    /// 确认按钮
    /// </summary>
    public Button ConfirmBtn;

    /// <summary>
    /// 取消按钮
    /// </summary>
    public Button CancelBtn;

    /// <summary>
    /// 描述文本
    /// </summary>
    public Text DescriptionTx;

    /// <summary>
    /// 音效-普通按钮
    /// </summary>
    public ICSoundEFF Mod_SE_NormalBtn;

    /// <summary>
    /// 音效-返回按钮
    /// </summary>
    public ICSoundEFF Mod_SE_ReturnBtn;

    #endregion

    /// <summary>
    /// 当前领地信息
    /// </summary>
    private UILigeanceData.ZoneInfo mZoneInfo;

    #region BuiMoudle

    protected override void Awake()
    {
        base.Awake();
    }

    void Start()
    {

    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

        // _HParam is cast to the message kind. Only lmtPopupConfirmOnhook opens the popup; other
        // kinds are ignored.
        UILigeanceData.LigeanceMsgType msgType = (UILigeanceData.LigeanceMsgType)_HParam;
        switch (msgType)
        {
            case UILigeanceData.LigeanceMsgType.lmtPopupConfirmOnhook:
                if (DescriptionTx != null)
                {
                    DescriptionTx.text = _Msg;
                }
                // Only _Data[0] is checked. A value that is not a ZoneInfo leaves the previously
                // stored zone in place.
                if (_Data[0] is UILigeanceData.ZoneInfo)
                {
                    mZoneInfo = _Data[0] as UILigeanceData.ZoneInfo;
                }
                OpenUIModule();
                break;
            default:
                break;
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    #region BtnEvent

    /// <summary>
    /// 点击确定按钮
    /// </summary>
    public void OnClickConfirmBtn()
    {
        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }
        
        // -2 matches no case in the switch below. So when there is no zone or no usable map,
        // nothing is sent to the window and the popup just closes.
        int resultCode = -2;

        if (mZoneInfo != null && mZoneInfo.CanBeUsedMap != null)
        {
            // GoOutlineFighting fills resultCode through its out parameter, and that value picks
            // the message sent below.
            BBase.MY.MyOutLineCtrl.GoOutlineFighting(mZoneInfo.CanBeUsedMap.MapID, mZoneInfo.CanBeUsedMap.MapLevel, out resultCode);
        }
        switch (resultCode)
        {
            // -1 is the success path. The window refreshes zone content, which recomputes each
            // zone's state so this zone shows its new fight status.
            case -1:
                m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UILigeanceData.LigeanceMsgType.lmtRefreshZoneContent, 0, null);
                break;
            case 0:
                // Codes 0 to 3 each send their own explanatory text with 301 as _HParam. The
                // window routes a message by casting _HParam to LigeanceMsgType.
                m_ParentWindow.OnUIModuleCall(this, "地图未解锁不可用", 301, 0, null);
                break;
            case 1:
                m_ParentWindow.OnUIModuleCall(this, "到挂机上限地图不可用", 301, 0, null);
                break;
            case 2:
                m_ParentWindow.OnUIModuleCall(this, "此地图正在使用中", 301, 0, null);
                break;
            case 3:
                m_ParentWindow.OnUIModuleCall(this, "燃料不够不能挂机", 301, 0, null);
                break;
            // 9999 only writes a warning to the Unity log. Any other code not listed here also
            // sends nothing.
            case 9999:
                Debug.LogWarning("开始挂机数据错误");
                break;
        }

        // The popup closes whatever the result, and only after the window has been told about it.
        CloseUIModule();

        BDebugLog.Log(string.Format("Func:OnClickConfirmBtn, 关闭确认挂机弹窗"), this.gameObject);
    }

    /// <summary>
    /// 点击取消按钮
    /// </summary>
    public void OnClickCancelBtn()
    {
        // Cancel only plays the return sound and closes. No fighting starts and the stored zone is
        // kept.
        if (Mod_SE_ReturnBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBtn);
        }
        CloseUIModule();
    }

    #endregion

    #endregion

    #region BUI

    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void CloseUIModule()
    {
        if (MaskPlane != null)
        {
            MaskPlane.raycastTarget = false;
        }
        base.CloseUIModule();
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public override void OpenUIModule()
    {
        if (MaskPlane != null)
        {
            MaskPlane.raycastTarget = true;
        }
        base.OpenUIModule();
    }

    #endregion
}
