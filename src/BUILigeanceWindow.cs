/// <summary>
/// 领地界面
/// </summary>
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;
using NL.U3D.UI;

/// <summary>
/// Desktop window of the territory screen. It finds its six modules, initialises each with itself
/// as parent, and routes module messages by casting _HParam to LigeanceMsgType. Popups and the zone
/// content module therefore reach one another only through this window.
/// </summary>
public class BUILigeanceWindow : DeskTop
{
    #region Moudle
    /// <summary>
    /// BUI 領地界面 領土内容
    /// </summary>
    public BUILigeanceZoneContentMod mZoneContentMod = null;

    /// <summary>
    /// 界面 确认挑战弹窗模块
    /// </summary>
    public BUILigeanceConfirmChallengeMod mConfirmChallengeMod = null;

    /// <summary>
    /// 界面 确认挂机弹窗模块
    /// </summary>
    public BUILigeanceConfirmOnhookMod mConfirmOnhookMod = null;

    /// <summary>
    /// 界面 确认批量挂机弹窗
    /// </summary>
    public BUILigeanceConfirmSpeedUpMod mConfirmSpeedUpMod = null;

    /// <summary>
    /// 界面 完成挑战弹窗
    /// </summary>
    public BUILigeanceCompleteChallengeMod mCompleteChallengeMod = null;

    /// <summary>
    /// 界面 警告弹窗
    /// </summary>
    public BUILigeancePopupTipMod mConfirmTipMod = null;

    #endregion

    /// <summary>
    /// 台词弹出系列
    /// </summary>
    public BUILigeanceItemPop m_ItemPop;
    /// <summary>
    /// Wraps m_ItemPop so Awake can fill it when the inspector leaves it empty.
    /// </summary>
    public BUILigeanceItemPop ItemPop
    {
        get { return m_ItemPop; }
        set { m_ItemPop = value; }
    }

    void Awake()
    {
        // When nothing is assigned, this falls back to the first BUILigeanceItemPop found in the
        // children.
        if (ItemPop == null)
        {
            ItemPop = GetComponentInChildren<BUILigeanceItemPop>();
        }
    }

    void OnEnable()
    {
        // Main menu music is started each time the window becomes active.
        ICMusicPlayer.PlayMainMenuMusic();

        //挑战完成
        if (mCompleteChallengeMod != null)
        {
            // ChallengeUnlockState is checked on every enable, so coming back to the window after
            // a challenge shows the matching result text in the complete-challenge popup. The
            // state is cleared only by that popup's confirm button, so the popup reappears until
            // then.
            if (BBase.MY.MyOutLineCtrl.ChallengeUnlockState == OutlineFightMapUnlockState.omsSuccess)
            {
                mCompleteChallengeMod.CallUIModuleDo("挑战成功，开启新领地", (int)UILigeanceData.LigeanceMsgType.lmtPopupCompleteChallenge, 0, null);
            }
            if (BBase.MY.MyOutLineCtrl.ChallengeUnlockState == OutlineFightMapUnlockState.omsFail)
            {
                mCompleteChallengeMod.CallUIModuleDo("挑战失败，去强化一下吧", (int)UILigeanceData.LigeanceMsgType.lmtPopupCompleteChallenge, 0, null);
                
            }
        }
    }

    /// <summary>
    /// Order matters here. Modules are found and initialised before any of them is used, zone
    /// content is refreshed, and every popup is closed before the result popups are opened again
    /// below.
    /// </summary>
    protected override System.Collections.Generic.IEnumerator<int> Init()
    {
        InitAllUIModule();
        InitMappingNodeList();

        // ReferenceEquals tests for a true null reference and bypasses UnityEngine.Object's
        // overloaded == operator.
        if (!object.ReferenceEquals(mZoneContentMod, null))
        {
            mZoneContentMod.RefreshZoneContent();
        }
        if (!object.ReferenceEquals(mConfirmChallengeMod, null))
        {
            mConfirmChallengeMod.CloseUIModule();
        }
        if (!object.ReferenceEquals(mConfirmOnhookMod, null))
        {
            mConfirmOnhookMod.CloseUIModule();
        }
        if (!object.ReferenceEquals(mConfirmSpeedUpMod, null))
        {
            mConfirmSpeedUpMod.CloseUIModule();
        }
        if (!object.ReferenceEquals(mConfirmTipMod, null))
        {
            mConfirmTipMod.CloseUIModule();
            // On a failed challenge, the tip popup is reopened with the failure text right after
            // being closed.
            if (BBase.MY.MyOutLineCtrl.ChallengeUnlockState == OutlineFightMapUnlockState.omsFail)
            {
                mConfirmTipMod.CallUIModuleDo("挑战失败，去强化一下吧", (int)UILigeanceData.LigeanceMsgType.lmtPopupTip, 0, null);
            }
        }
        if (!object.ReferenceEquals(mCompleteChallengeMod, null))
        {
            mCompleteChallengeMod.CloseUIModule();
            // On a successful challenge, the complete-challenge popup is reopened with the success
            // text right after being closed.
            if (BBase.MY.MyOutLineCtrl.ChallengeUnlockState == OutlineFightMapUnlockState.omsSuccess)
            {
                mCompleteChallengeMod.CallUIModuleDo("挑战成功，开启新领地", (int)UILigeanceData.LigeanceMsgType.lmtPopupCompleteChallenge, 0, null);
            }
        }

        // The base enumerator is returned as it is, so its steps run when the caller iterates it.
        return base.Init();
    }

    //模块初始化
    public override void InitAllUIModule()
    {
        base.InitAllUIModule();

        //设置各模块
        if (mZoneContentMod == null)//领地内容
        {
            // Modules assigned in the inspector are kept, and only empty fields are filled by
            // GetModuleByType. Any module still null afterwards is skipped during initialisation
            // below.
            mZoneContentMod = GetModuleByType<BUILigeanceZoneContentMod>();
        }
        if (mConfirmChallengeMod == null)//确认挑战弹窗
        {
            mConfirmChallengeMod = GetModuleByType<BUILigeanceConfirmChallengeMod>();
        }
        if (mConfirmOnhookMod == null)//确认挂机弹窗
        {
            mConfirmOnhookMod = GetModuleByType<BUILigeanceConfirmOnhookMod>();
        }
        if (mConfirmSpeedUpMod == null)//确认加速弹窗
        {
            mConfirmSpeedUpMod = GetModuleByType<BUILigeanceConfirmSpeedUpMod>();
        }
        if(mConfirmTipMod == null)
        {
            mConfirmTipMod = GetModuleByType<BUILigeancePopupTipMod>();
        }
        if (mCompleteChallengeMod == null)//完成挑战弹窗
        {
            mCompleteChallengeMod = GetModuleByType<BUILigeanceCompleteChallengeMod>();
        }

        //module初始化
        if (mZoneContentMod != null)
        {
            // Each module is initialised with this window and no data. At this point
            // BUILigeanceZoneContentMod also collects its zone elements, which RefreshZoneContent
            // needs.
            mZoneContentMod.InitBaseMoudle(this, null);
        }
        if (mConfirmChallengeMod != null)
        {
            mConfirmChallengeMod.InitBaseMoudle(this, null);
        }
        if (mConfirmOnhookMod != null)
        {
            mConfirmOnhookMod.InitBaseMoudle(this, null);
        }
        if (mConfirmSpeedUpMod != null)
        {
            mConfirmSpeedUpMod.InitBaseMoudle(this, null);
        }
        if (mConfirmTipMod != null)
        {
            mConfirmTipMod.InitBaseMoudle(this, null);
        }
        if (mCompleteChallengeMod != null)
        {
            mCompleteChallengeMod.InitBaseMoudle(this, null);
        }
    }

    /// <summary>
    /// 事件与处理函数 需要各子类自己去实现并处理细节
    /// </summary>
    /// <param name="_Who">发送者</param>
    /// <param name="_Msg"></param>
    /// <param name="_HParam">参数1 整数</param>
    /// <param name="_LParam">参数2 整数</param>
    /// <param name="_Data">参数数据组 可能包含复杂数据</param>
    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);

        // _HParam selects the target module. Kinds not listed here, including 301 unless it equals
        // one of the listed values, are left to the base handling.
        UILigeanceData.LigeanceMsgType msgType = (UILigeanceData.LigeanceMsgType)_HParam;
        switch (msgType)
        {
            // Both refresh kinds go to the zone content module, but its DealWithMsg acts only on
            // lmtRefreshZoneContent.
            case UILigeanceData.LigeanceMsgType.lmtRefreshZoneContent:
            case UILigeanceData.LigeanceMsgType.lmtRefreshZoneInfo:
                RefreshZoneInfoModule(_Msg, _HParam, _LParam, _Data);
                break;
            case UILigeanceData.LigeanceMsgType.lmtPopupConfirmChanllenge:
                // The popup receives the same arguments it was sent with. Because routing uses the
                // same _HParam that the popup checks, the popup opens.
                mConfirmChallengeMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                break;
            case UILigeanceData.LigeanceMsgType.lmtPopupConfirmOnhook:
                mConfirmOnhookMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                break;
            case UILigeanceData.LigeanceMsgType.lmtPopupConfirmSpeedup:
                mConfirmSpeedUpMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                break;
            case UILigeanceData.LigeanceMsgType.lmtPopupTip:
                mConfirmTipMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 领主简介界面刷新
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public void RefreshZoneInfoModule(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // This is skipped when no zone content module was found, so refresh messages are then
        // dropped.
        if (mZoneContentMod != null)
        {
            mZoneContentMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        }
    }
}
