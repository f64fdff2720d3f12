/// <summary>
/// 领地界面 提示弹窗
/// </summary>
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI;
using NL.U3D.UI.WindowFram;

/// <summary>
/// Generic one-button tip popup. The window opens it with lmtPopupTip and the text in _Msg, for
/// example the failed-challenge text during Init.
/// </summary>
public class BUILigeancePopupTipMod : BUIBaseModule
{
    #region public

    /// <summary>
    /// 确认按钮
    /// </summary>
    public Button OnConfirmBtn;

    /// <summary>
    /// 描述文本
    /// </summary>
    public Text DescriptionTx;

    /// <summary>
    /// 音效-普通按钮
    /// </summary>
    public ICSoundEFF Mod_SE_NormalBtn;

    #endregion

    #region BuiMoudle

    protected override void Awake()
    {
        base.Awake();
    }

    protected void Start()
    {

    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);

        // _HParam is cast to the message kind. Only lmtPopupTip opens the popup; every other kind
        // is ignored.
        UILigeanceData.LigeanceMsgType msgType = (UILigeanceData.LigeanceMsgType)_HParam;
        switch (msgType)
        {
            case UILigeanceData.LigeanceMsgType.lmtPopupTip:
                if (DescriptionTx != null)
                {
                    // The text is replaced on each opening, so a second tip overwrites the first
                    // even if the popup is still open.
                    DescriptionTx.text = _Msg;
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

    #region Btn Event

    /// <summary>
    /// 点击确定按钮
    /// </summary>
    public void OnClickConfirm()
    {
        // Confirm changes no game state. Unlike the complete-challenge popup, it does not reset
        // ChallengeUnlockState.
        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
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
        // Turning raycastTarget off lets input pass through the mask once the tip is hidden.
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
        // Turning raycastTarget on makes the mask catch clicks while the tip is visible.
        if (MaskPlane != null)
        {
            MaskPlane.raycastTarget = true;
        }
        base.OpenUIModule();
    }

    #endregion
}
