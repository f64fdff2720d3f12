/*
 * Drives the world map desktop. It finds its sub-modules, initialises them in a staggered
 * coroutine, and routes their messages: modules report events through OnUIModuleCall, and
 * DealWithMsg forwards each message type to the module that handles it. It also keeps the player's
 * last selected level in BBase.MY.MyMap.LastLevel. On enable it replays that selection and
 * refreshes the bonus level panel, so the map reopens where the player left it. The button
 * handlers check play limits or mop-up conditions before loading a scene or opening confirmation
 * and tip modules.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


/// <summary>
/// 世界地图
/// </summary>
public class BUIMap : DeskTop
{
    public UIMapManager manager;

    // 选关界面
    [Header("选关界面：")]
    
    public Button[] buttons ;

    public BUIMapBonusLevelMod BonusLevelMod;
    public BUIMapChapterPageMod ChapterPageMod;
    public BUIMapLevelInfoMod LevelInfoMod;
    public BUIMapConfirmMopupMod ConfirmMopupMod;
    public BUIMapConfirmBonusMod ConfirmBonusMod;
    public BUIMapLackMopupTicketMod LackMopupTicketMod;
    public BUIMapPopupTipMod PopupTipMod;


    [Header("音效：")]
    public ICSoundEFF Mod_SE_Normal;
    public ICSoundEFF Mod_SE_Return;
    public ICSoundEFF Mod_SE_ClickMapBt;

    private bool isLock;

    private static  UnityAction jm;

    public bool IsLock
    {
        get { return isLock; }
    }





    #region OverrideMethods

    protected override IEnumerator<Int32> Init()
    {
        InitAllUIModule();
        InitMappingNodeList();
        // LevelInfoMod has already been looked up at this point, because StartCoroutine runs
        // Loader up to its first wait before returning; the level info panel therefore starts
        // closed.
        if (LevelInfoMod != null)
            LevelInfoMod.CloseModuleImmediate();
        return base.Init();
    }

    /// <summary>
    /// Runs each time the map is shown. Each call is null-guarded because the module fields are
    /// assigned by Loader and are unset until it has run.
    /// </summary>
    void OnEnable()
    {
        ICMusicPlayer.PlayWorldMapMusic();
        manager = GetComponent<UIMapManager>();
        var LastLevel = BBase.MY.MyMap.LastLevel;

        if (ChapterPageMod != null)
            ChapterPageMod.CallUIModuleDo(String.Empty, (int) UIMapData.MapMsgType.mmtClickLevelBtn, LastLevel, null);
        if (BonusLevelMod != null)
            BonusLevelMod.CallUIModuleDo(String.Empty, (int) UIMapData.MapMsgType.mmtRefreshBonusLevelMod, 0, null);
    }
    void Start()
    {

    }


    /// <summary>
    /// 初始化基础信息
    /// </summary>
    public override void InitAllUIModule()
    {
        base.InitAllUIModule();
        StartCoroutine(Loader());
    }

    /// <summary>
    /// 地图初始化
    /// </summary>
    IEnumerator Loader()
    {
        // The level is read once at the start. The selection sent to the chapter page below is the
        // one stored when loading began, even if a click during the waits changes LastLevel.
        int tempLastLevel = BBase.MY.MyMap.LastLevel;
        // Each lookup replaces any inspector-assigned reference; the null checks below skip every
        // step for a module whose lookup yields null.
        ChapterPageMod = GetModuleByType<BUIMapChapterPageMod>();
        LevelInfoMod = GetModuleByType<BUIMapLevelInfoMod>();
        BonusLevelMod = GetModuleByType<BUIMapBonusLevelMod>();
        ConfirmMopupMod = GetModuleByType<BUIMapConfirmMopupMod>();
        ConfirmBonusMod = GetModuleByType<BUIMapConfirmBonusMod>();
        LackMopupTicketMod = GetModuleByType<BUIMapLackMopupTicketMod>();
        PopupTipMod = GetModuleByType<BUIMapPopupTipMod>();
        if (ChapterPageMod != null)
            ChapterPageMod.InitBaseMoudle(this, null);
        
        // Modules are initialised one at a time with 0.1 second gaps between them. The chapter
        // page is initialised before the level-click message is sent to it.
        yield return new WaitForSeconds(0.1f);
        if (LevelInfoMod != null)
            LevelInfoMod.InitBaseMoudle(this, null);
        yield return new WaitForSeconds(0.1f);

        if (ChapterPageMod != null)
            ChapterPageMod.CallUIModuleDo(String.Empty, (int) UIMapData.MapMsgType.mmtClickLevelBtn, tempLastLevel, null);
        yield return new WaitForSeconds(0.1f);

        if (BonusLevelMod != null)
        {
            BonusLevelMod.InitBaseMoudle(this, null);
            BonusLevelMod.CallUIModuleDo(String.Empty, (int) UIMapData.MapMsgType.mmtRefreshBonusLevelMod, 0, null);
        }
        yield return new WaitForSeconds(0.1f);
        if (ConfirmMopupMod != null)
            ConfirmMopupMod.InitBaseMoudle(this, null);
        yield return new WaitForSeconds(0.1f);

        if (ConfirmBonusMod != null)
        {
            yield return new WaitForSeconds(0.1f);
        }
        // This call, like the wait above, is made only when ConfirmBonusMod is present.
        if (ConfirmBonusMod != null)
            ConfirmBonusMod.InitBaseMoudle(this, null);

        if (LackMopupTicketMod != null)
            LackMopupTicketMod.InitBaseMoudle(this, null);
        yield return new WaitForSeconds(0.1f);

        if (PopupTipMod != null)
            PopupTipMod.InitBaseMoudle(this, null);
        yield return new WaitForSeconds(0.1f);
    }



    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);
        DealWithMsg(_Who, _Msg, _HParam, _LParam, _Data);
    }



    /// <summary>
    /// Routes by message type in _HParam and passes _Msg, _LParam and _Data through unchanged.
    /// mmtMapRefreshData and any type not listed are ignored.
    /// </summary>
    private void DealWithMsg(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        switch (_HParam)
        {
            case (int) UIMapData.MapMsgType.mmtMapRefreshData:
                break;
            // A level click and a level info refresh both go to the level info panel. _LParam, the
            // level id, is stored as LastLevel so OnEnable and Loader can restore the selection;
            // for example, a click on level 7 sets LastLevel to 7 even when LevelInfoMod is
            // absent.
            case (int) UIMapData.MapMsgType.mmtClickLevelBtn:
            case (int) UIMapData.MapMsgType.mmtRefreshLevelInfoMod:
                if (LevelInfoMod != null)
                    LevelInfoMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                BBase.MY.MyMap.LastLevel = _LParam;
                break;
            case (int) UIMapData.MapMsgType.mmtClickChapterBtn:
                if (ChapterPageMod != null)
                    ChapterPageMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                break;
            case (int) UIMapData.MapMsgType.mmtConfirmMopupModOpen:
                if (ConfirmMopupMod != null)
                    ConfirmMopupMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                break;
            case (int) UIMapData.MapMsgType.mmtConfirmBonusLevelModOpen:
                if (ConfirmBonusMod != null)
                    ConfirmBonusMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                break;
            case (int) UIMapData.MapMsgType.mmtLackMopupTicketModOpen:
                if (LackMopupTicketMod != null)
                    LackMopupTicketMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                break;
            // Both mop-up tip variants go to the same popup module, with _HParam still holding the
            // variant.
            case (int) UIMapData.MapMsgType.mmtPopTipModMopupNoConditionOpen:
            case (int) UIMapData.MapMsgType.mmtPopTipModMopupSuccessOpen:
                if (PopupTipMod != null)
                    PopupTipMod.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
                break;

        }
    }
    #endregion

    #region BUIMap-Methods

    /// <summary>
    /// 跳转到战斗场景。
    /// </summary>
    public void JumpCombatScene()
    {
        // The level id defaults to -1 when there is no chapter page.
        var clickLeveId = -1;
        if (ChapterPageMod != null)
            clickLeveId = ChapterPageMod.CurLevelId;

        // The daily play limit check is skipped when BBase.DEBUG is set. Otherwise a missing level
        // definition or play count record returns silently, and reaching the VIP-dependent maximum
        // shows a tip instead; for example, CurrentCount 5 with a maximum of 5 stops here.
        if (!BBase.DEBUG)
        {
            var idLevelInfo = BBase.MAP.GetLevelInfoById(clickLeveId);
            var playCountInfo = BBase.MY.MyMap.GetPlayCountInfo(clickLeveId);
            if (playCountInfo == null || idLevelInfo == null)
                return;
            var maxcount = idLevelInfo.GetMaxCountByVipLevel(BBase.MY.MyVipLevel);
            if (playCountInfo.CurrentCount >= maxcount)
            {
                if (PopupTipMod != null)
                    PopupTipMod.CallUIModuleDo("今日战斗已达到上限", (int)UIMapData.MapMsgType.mmtPopTipModMopupCountMaxOpen, 0, null);
                return;
            }
        }

        // The play is recorded and the save written before any scene is loaded.
        BBase.MY.MyMap.PlayCustomLevel(clickLeveId);
        BBase.MY.Save();
        BMap.Instance.CurrentLeve = clickLeveId;
        // Levels 1 to 5 raise events 2 to 6, level 7 raises event 7 and level 10 raises event 8;
        // other levels raise none.
        switch (BMap.Instance.CurrentLeve)
        {
            case 1:
                BBase.ActiveEvent(2);
                break;
            case 2:
                BBase.ActiveEvent(3);
                break;
            case 3:
                BBase.ActiveEvent(4);
                break;
            case 4:
                BBase.ActiveEvent(5);
                break;
            case 5:
                BBase.ActiveEvent(6);
                break;
            case 7:
                BBase.ActiveEvent(7);
                break;
            case 10:
                BBase.ActiveEvent(8);
                break;
        }

        if (Mod_SE_Normal != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
        ICMusicPlayer.PlayJumpCombatMusic();
        // Ids below 20000 load the combat scene type, and ids above 20000 load the stEatLevel
        // scene type.
        if (BMap.Instance.CurrentLeve < 20000)
        {
            BAScense.Load(BAScense.ScenseType.stCombat, () => {
            });
        }
        if (BMap.Instance.CurrentLeve > 20000)
        {
            BAScense.Load(BAScense.ScenseType.stEatLevel, null);
        }
    }

    /// <summary>
    /// 打开DTMain
    /// </summary>
    public void OpenDTMain()
    {
        if (Mod_SE_Return != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Return);
        // Opens the main desktop first, then plays this window's closing animation.
        DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
        PlayCloseAnimation();
    }


    public void LockWin()
    {
    }

    //锁定区域按钮
    public void LockBottomButtons()
    {
        // Each entry in buttons needs an Animator, since the trigger is set without a check; the
        // trigger drives the disabled look, while disabling the component stops clicks.
        foreach (Button button in buttons)
        {
            button.enabled =false;
            button.animator.SetTrigger("Disabled");
        }
    } 

    public void UnlockWin()
    {

    }

    //解除区域按钮锁定
    public void UnlockBottomButtons()
    {
        // Reverses LockBottomButtons and has the same Animator requirement.
        foreach (Button button in buttons)
        {
            button.enabled = true;
            button.animator.SetTrigger("Normal");
        }
    } 

    public void onClickMapBt()
    {

    }

    public void OnClickMopupBtn()
    {
        if (Mod_SE_ClickMapBt != null)
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ClickMapBt);
        var clickLeveId = -1;
        if (ChapterPageMod != null)
            clickLeveId = ChapterPageMod.CurLevelId;
        var levelInfo = BBase.MY.MyMap.GetMyLevelInfo(clickLeveId);
        // Mop-up is offered only when the player's record for the selected level has AllKillEnemy,
        // TreasureEnemy and Perfect all set. Otherwise, or when there is no record, the
        // no-condition tip is shown.
        if (levelInfo != null && levelInfo.AllKillEnemy && levelInfo.TreasureEnemy && levelInfo.Perfect)
        {
            if (ConfirmMopupMod != null)
                ConfirmMopupMod.CallUIModuleDo(String.Empty, (int) UIMapData.MapMsgType.mmtConfirmMopupModOpen, BBase.MY.MyMap.LastLevel, null);
            return;
        }
        if (PopupTipMod != null)
            PopupTipMod.CallUIModuleDo("该关卡成就未完全，不可进行扫荡",
                (int) UIMapData.MapMsgType.mmtPopTipModMopupNoConditionOpen, BBase.MY.MyMap.LastLevel, null);
    }


    #endregion
}
