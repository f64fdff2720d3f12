/// <summary>
/// 领地界面 完成讨伐弹窗
/// </summary>
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI;
using NL.U3D.UI.WindowFram;

/// <summary>
/// Popup that reports how a fight-to-unlock challenge ended. It opens only for the
/// lmtPopupCompleteChallenge message, and its confirm button settles the shared challenge state
/// held in BBase.MY.MyOutLineCtrl.
/// </summary>
public class BUILigeanceCompleteChallengeMod : BUIBaseModule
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

        // _HParam carries the message kind. Any value other than lmtPopupCompleteChallenge is
        // ignored, so the popup stays as it is.
        UILigeanceData.LigeanceMsgType msgType = (UILigeanceData.LigeanceMsgType)_HParam;
        switch (msgType)
        {
            case UILigeanceData.LigeanceMsgType.lmtPopupCompleteChallenge:
                if (DescriptionTx != null)
                {
                    // The window passes either the success text or the failure text in _Msg,
                    // depending on ChallengeUnlockState when it is enabled or initialised.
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
        // On success the unlock is finished first, and then the state is reset to omsNone. The
        // reset is what stops the window's OnEnable and Init checks from showing this popup again.
        // The parent window is then asked to refresh zone content, so every zone's state is
        // recomputed with the new unlock.
        if (BBase.MY.MyOutLineCtrl.ChallengeUnlockState == OutlineFightMapUnlockState.omsSuccess)
        {
            BBase.MY.MyOutLineCtrl.FinshedUnlcokFighting();
            BBase.MY.MyOutLineCtrl.ChallengeUnlockState = OutlineFightMapUnlockState.omsNone;
            m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UILigeanceData.LigeanceMsgType.lmtRefreshZoneContent, 0, null);
        }
        // This check runs after the success branch has already set omsNone, so a success can never
        // also fall into it. A failure only needs the state cleared.
        if (BBase.MY.MyOutLineCtrl.ChallengeUnlockState == OutlineFightMapUnlockState.omsFail)
        {
            BBase.MY.MyOutLineCtrl.ChallengeUnlockState = OutlineFightMapUnlockState.omsNone;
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
        // Turning raycastTarget off lets clicks pass through the mask once the popup closes.
        // OpenUIModule turns it back on to block clicks while the popup is shown.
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
