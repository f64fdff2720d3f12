/*
 * Ranking window that coordinates four modules: leaderboard selection, player scroll list, reward
 * list and popup. Init finds and initializes those that exist, then UpdateModule sends a
 * rmtRefreshType message carrying DefaultLeaderboardID to the first three. The same refresh runs
 * again on every enable. Messages from the modules come back through OnUIModuleCall. A rank-info
 * refresh goes to the player and reward lists, and a tip goes to the popup. The item popup is
 * shown or hidden by switching its GameObject on or off.
 */
using System.Collections;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;
using NL.Web;
using NL;

public class BUIRankingWindow : DeskTop
{
    #region

    /// <summary>
    /// Sent as the message text on each refresh to choose which leaderboard to show.
    /// </summary>
    public string DefaultLeaderboardID;

    public Button ReturnBtn;

    public ICSoundEFF Mod_SE_ReturnBtn;

    #endregion

    #region 组件

    private BUIRankingSelectLeaderBoardMod mSelectLeaderBoardMod; // 排行榜类型选择

    private BUIRankingPlayerScrollMod mScrollPlayerMod;           // 排行榜ScrollView

    private BUIRankingRewardScrollMod mRewardMod;                 // 滚动的奖励列表

    private BUIRankingPopupMod mPopupMod;                         // 提示模块

    #endregion

    [SerializeField]
    private BUIRankItemPop m_ItemPop;
    public BUIRankItemPop ItemPop
    {
        set { m_ItemPop = value; }
        get { return m_ItemPop; }
    }

    #region UnityCall

    private void Awake()
    {
        // If none is assigned in the Inspector, the first BUIRankItemPop among the children is
        // used.
        if (ItemPop == null)
            ItemPop = GetComponentInChildren<BUIRankItemPop>();
    }

    private void OnEnable()
    {
        // If this runs before Init, the module fields are still null and UpdateModule skips them;
        // Init then does its own refresh.
        UpdateModule();
    }

    #endregion

    #region 初始化

    protected override IEnumerator<int> Init()
    {
        InitAllUIModule();

        return base.Init();
    }

    public override void InitAllUIModule()
    {
        base.InitAllUIModule();

        mSelectLeaderBoardMod = GetModuleByType<BUIRankingSelectLeaderBoardMod>();
        mScrollPlayerMod = GetModuleByType<BUIRankingPlayerScrollMod>();
        mRewardMod = GetModuleByType<BUIRankingRewardScrollMod>();
        mPopupMod = GetModuleByType<BUIRankingPopupMod>();

        if (mSelectLeaderBoardMod != null)
        {
            mSelectLeaderBoardMod.InitBaseMoudle(this, null);
        }

        if (mScrollPlayerMod != null)
        {
            mScrollPlayerMod.InitBaseMoudle(this, null);
        }
        
        if (mRewardMod != null)
        {
            mRewardMod.InitBaseMoudle(this, null);
        }

        if (mPopupMod != null)
        {
            mPopupMod.InitBaseMoudle(this, null);
        }

        // First refresh, once all modules are initialized.
        UpdateModule();        //触发一次更新
    }
    #endregion

    #region UIModule消息处理

    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }

    #endregion

    #region UI响应

    // 返回
    public void OnClickReturn()
    {
        if (Mod_SE_ReturnBtn != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBtn);

        DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
    }

    // 切换排行榜
    public void UpdateModule()
    {
        if (mSelectLeaderBoardMod != null)
        {
            // The leaderboard ID travels in _Msg and the message type in _HParam.
            mSelectLeaderBoardMod.CallUIModuleDo(DefaultLeaderboardID, (int)UIRankingData.RankMsgType.rmtRefreshType, 0, null);
          
        }

        if (mScrollPlayerMod != null)
        {
            mScrollPlayerMod.CallUIModuleDo(DefaultLeaderboardID, (int)UIRankingData.RankMsgType.rmtRefreshType, 0, null);
        }

        if (mRewardMod != null)
        {
            mRewardMod.CallUIModuleDo(DefaultLeaderboardID, (int)UIRankingData.RankMsgType.rmtRefreshType, 0, null);
        }
    }

    private void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        UIRankingData.RankMsgType stEventType = (UIRankingData.RankMsgType)_HParam;
        switch (stEventType)
        {
            case UIRankingData.RankMsgType.rmtRefreshRankInfo:
                {
                    // Rank data is forwarded unchanged to both lists; the selection module does
                    // not receive it.
                    if (mScrollPlayerMod != null)
                    {
                        mScrollPlayerMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                    }
                    if (mRewardMod != null)
                    {
                        mRewardMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                    }
                }
                break;

            // 提示消息
            case UIRankingData.RankMsgType.rmtPoptip:
                // Tip messages go only to the popup module.
                if (mPopupMod != null)
                {
                    mPopupMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                }
                break;
        }
    }

    public void OpenItemPop()
    {
        if (ItemPop != null)
        {
            // Shown by activating its GameObject; CloseItemPop deactivates it again.
            ItemPop.gameObject.SetActive(true);
        }
    }

    public void CloseItemPop()
    {
        if (ItemPop != null)
        {
            ItemPop.gameObject.SetActive(false);
        }
    }
    #endregion
}
