/// <summary>
/// 领地界面 确认挑战弹窗
/// </summary>
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI;
using NL.U3D.UI.WindowFram;

/// <summary>
/// Popup asking the player to confirm a challenge that unlocks a zone's map by fighting. It stores
/// the zone sent with the open message and starts the unlock fight when confirmed.
/// </summary>
public class BUILigeanceConfirmChallengeMod : BUIBaseModule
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

        // _HParam selects the action. Only lmtPopupConfirmChanllenge opens this popup; every other
        // kind is ignored.
        UILigeanceData.LigeanceMsgType msgType = (UILigeanceData.LigeanceMsgType)_HParam;
        switch (msgType)
        {
            case UILigeanceData.LigeanceMsgType.lmtPopupConfirmChanllenge:
                if (DescriptionTx != null)
                {
                    DescriptionTx.text = _Msg;
                }
                // Only the first element of _Data is inspected. If it is not a ZoneInfo, mZoneInfo
                // keeps the zone from the previous opening, and confirm would act on that zone.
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
    public void OnClickConfirm()
    {
        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }
        // With no stored zone, or no map waiting to be unlocked, confirm only closes the popup.
        // Otherwise the map's ID and level are passed to UnLockFightMapByFighting, and the popup
        // closes afterwards in either case.
        if (mZoneInfo != null && mZoneInfo.CurNeedToUnlockMap != null)
        {
            BBase.MY.MyOutLineCtrl.UnLockFightMapByFighting(mZoneInfo.CurNeedToUnlockMap.MapID, mZoneInfo.CurNeedToUnlockMap.MapLevel);
        }
        CloseUIModule();
    }

    /// <summary>
    /// 点击取消按钮
    /// </summary>
    public void OnClickCancel()
    {
        // Cancel leaves mZoneInfo untouched. It plays the return sound and closes, so the same
        // zone is still stored if the popup opens again without a ZoneInfo.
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
        // Clearing raycastTarget lets input reach the content under the mask after closing.
        // OpenUIModule sets it again so clicks are blocked while the popup is visible.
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
