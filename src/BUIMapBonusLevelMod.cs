/*
 * Bonus level panel that shows progress toward unlocking the next bonus level from the player's
 * bonus experience. RefreshBonusLevelInfo runs at init and on mmtRefreshBonusLevelMod. It sets the
 * level label, image tint and progress text, and pushes the unlock flag and progress ratio to the
 * button and progress bar children as message 109. Messages from its children are handled here
 * first and then passed up to the parent window.
 */
using System;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;

public class BUIMapBonusLevelMod : BUIBaseModule
{
    public Image BonusLevelImg;
    public Text BonusLevelTx;

    private BUIMapBonusLevelIntroBtn BonusLevelIntroBtn;
    private BUIMapBonusLevelProgressCom BonusLevelProgressCom;

    public Text BonusLevelProgress;

    protected override void Awake()
    {
        base.Awake();
    }

    void OnEnable()
    {
    }

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // Child components are looked up before the first refresh so they receive its results.
        BonusLevelIntroBtn = GetComponentWithType<BUIMapBonusLevelIntroBtn>();
        BonusLevelProgressCom = GetComponentWithType<BUIMapBonusLevelProgressCom>();
        RefreshBonusLevelInfo();
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        DealWithMsg(_Msg, _HParam, _LParam, _Data);
    }


    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam,
        object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        DealWithMsg(_Msg, _HParam, _LParam, _Data);
        if (m_ParentWindow != null)
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
    }

    #region BUIMapChapterPageCom-Methods

    private void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        switch ((UIMapData.MapMsgType) _HParam)
        {
            case UIMapData.MapMsgType.mmtRefreshBonusLevelMod:
                RefreshBonusLevelInfo();
                break;
        }
    }

    /// <summary>
    /// 刷新奖励关卡id。
    /// </summary>
    private void RefreshBonusLevelInfo()
    {
        // The target is the bonus level after the player's current one, and it is unlocked once
        // BonusExp reaches its unlockexp. For example, BonusExp 3 and unlockexp 10 give progress
        // 0.3, the text "3 / 10", a gray image and a disabled button.
        Boolean isUnlocked = false;
        Single tempProgress = 0;
        BMBonusLevel tempBmBonusLevel;
        tempBmBonusLevel = BBase.MAP.GetBonusLevelById(BBase.MY.MyMap.BonusLevel + 1);
        if (tempBmBonusLevel != null)
        {
            // A target with unlockexp of zero or less leaves the progress at zero, the text
            // unchanged and the level locked.
            if (tempBmBonusLevel.unlockexp > 0)
            {
                if (BBase.MY.MyMap.BonusExp >= tempBmBonusLevel.unlockexp)
                {
                    isUnlocked = true;
                }
                else
                {
                    isUnlocked = false;
                }
                Single tempActiveValue = tempBmBonusLevel.unlockexp;
                tempProgress = (Single) BBase.MY.MyMap.BonusExp/tempActiveValue;
                // BonusLevelProgress must be assigned whenever a target level is found, since it
                // is written without a check.
                BonusLevelProgress.text = BBase.MY.MyMap.BonusExp.ToString() + " / " + tempActiveValue.ToString();
            }
        }
        else
        {
            // When there is no next level and the player is at or past the last one, the final
            // level's numbers are shown. isUnlocked stays false, so the entry stays disabled.
            if (BBase.MY.MyMap.BonusLevel >= BBase.MAP.GetBonusLevelCount())
            {
                tempBmBonusLevel = BBase.MAP.GetBonusLevelById(BBase.MY.MyMap.BonusLevel);
                if (tempBmBonusLevel != null)
                {
                    Single tempActiveValue = tempBmBonusLevel.unlockexp;
                    tempProgress = (Single) BBase.MY.MyMap.BonusExp/tempActiveValue;
                    BonusLevelProgress.text = BBase.MY.MyMap.BonusExp.ToString() + " / " + tempActiveValue.ToString();
                }
            }
        }
        if (BonusLevelTx != null && tempBmBonusLevel != null)
        {
            BonusLevelTx.text = String.Format("Lv{0}", tempBmBonusLevel.id);
        }
        if (BonusLevelImg != null)
        {
            if (isUnlocked == true)
            {
                BonusLevelImg.color = Color.white;
            }
            else
            {
                BonusLevelImg.color = Color.gray;
            }
        }
        if (BonusLevelIntroBtn != null)
            BonusLevelIntroBtn.CallComponentDo(String.Empty, 109, 0, isUnlocked);
        if (BonusLevelProgressCom != null)
            BonusLevelProgressCom.CallComponentDo(String.Empty, 109, 0, tempProgress);
    }

    private void OnClickBonusLevelBtn()
    {
        if (m_ParentWindow != null)
            m_ParentWindow.OnUIModuleCall(this, String.Empty, (int) UIMapData.MapMsgType.mmtClickBonusLevelBtn, 0, null);
    }


    #endregion

    public void OpenrewardHelpWindow()
    {
        DTRoot.ROOT.ShowMessage("通关关卡可获取1点活力值，活力值满后可开启奖励关卡");
    }


}
