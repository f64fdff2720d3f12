/// <summary>
/// 领地界面 确认加速弹窗
/// </summary>
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI;
using NL.U3D.UI.WindowFram;

/// <summary>
/// Popup confirming a speed-up for a zone that already has fight data. Unlike the other popups, it
/// does not override OpenUIModule or CloseUIModule, so opening and closing never touch
/// MaskPlane.raycastTarget here.
/// </summary>
public class BUILigeanceConfirmSpeedUpMod : BUIBaseModule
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

        // Only lmtPopupConfirmSpeedup opens this popup. Any other message kind is ignored.
        UILigeanceData.LigeanceMsgType msgType = (UILigeanceData.LigeanceMsgType)_HParam;
        switch (msgType)
        {
            case UILigeanceData.LigeanceMsgType.lmtPopupConfirmSpeedup:
                if (DescriptionTx != null)
                {
                    DescriptionTx.text = _Msg;
                }
                // Only the first element of _Data is used. A non-ZoneInfo value keeps whichever
                // zone was stored last.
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
        // Starting at -1 sends a missing zone or missing FightSaveData into the same warning
        // branch as 9999, so no message reaches the window in that case.
        int resultCode = -1;

        if (mZoneInfo != null && mZoneInfo.FightSaveData != null)
        {
            // FightSaveData is passed by ref, so FinishFighting can replace the record stored in
            // the zone. resultCode decides the follow-up.
            BBase.MY.MyOutLineCtrl.FinishFighting(ref mZoneInfo.FightSaveData, out resultCode);
        }
        switch (resultCode)
        {
            // 0 sends a not-enough-money tip with 301 as _HParam. 1 is success and asks the window
            // to refresh zone content, which recomputes the zone's fight state.
            case 0:
                m_ParentWindow.OnUIModuleCall(this, "钱不够", 301, 0, null);
                break;
            case 1:
                m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UILigeanceData.LigeanceMsgType.lmtRefreshZoneContent, 0, null);
                break;
            case -1:
            case 9999:
                Debug.LogWarning("挂机加速数据错误");
                break;
        }

        // The popup closes for every result code, after any message has been sent.
        CloseUIModule();
        BDebugLog.Log(string.Format("Func:OnClickConfirmBtn, 关闭确认加速弹窗"), this.gameObject);
    }

    /// <summary>
    /// 点击取消按钮
    /// </summary>
    public void OnClickCancelBtn()
    {
        // Cancel plays the return sound and closes without calling FinishFighting.
        if (Mod_SE_ReturnBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBtn);
        }
        CloseUIModule();
    }

    #endregion

    #endregion
}
