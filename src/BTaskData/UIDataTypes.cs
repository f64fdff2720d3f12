/*
 * Defines the integer message IDs and state values exchanged inside each UI feature, with one
 * namespace per feature. Several module enums take their values by casting members of their
 * feature's main enum, so each derived member keeps the same number as its source. Many enums also
 * give two or more names to one value; such names are interchangeable at runtime, and
 * Enum.ToString on the value may return any of them.
 */
namespace BTaskData
{
    /// <summary>
    /// Numbered from 1, unlike BSCollectType in GameEnums.cs, which puts ctAmount at 0. ctTimes is
    /// 1 in both, but casting CollectionType.ctAmount (2) to BSCollectType gives a value with no
    /// named member.
    /// </summary>
    public enum CollectionType : int
    {
        ctTimes = 1,
        ctAmount = 2,
    }

    /// <summary>
    /// Uses the same 0/1/2 layout as UnlimitedRewardState; 0 is the default of an unset field, so a
    /// fresh GiftState reads as gsSleep.
    /// </summary>
    public enum GiftState : int
    {
        gsSleep = 0,
        gsActive = 1,
        gsFinished = 2,
    }

    /// <summary>
    /// Runs 1 to 16 with no gaps and no 0 member, so default(TaskType) matches no named task type.
    /// </summary>
    public enum TaskType : int
    {
        tpUpPlane = 1,
        tpBreakThroughPlane = 2,
        tpUpRoleLevel = 3,
        tpLevelFinished = 4,
        tpLevelPass = 5,
        tpRankSort = 6,
        tpPayMoney = 7,
        tpConsumeGolden = 8,
        tpConsumeDiamond = 9,
        tpConsumeFuel = 10,
        tpLogin = 11,
        tpCollectionRole = 12,
        tpCollectionPlane = 13,
        tpPlayTowerLevel = 14,
        tpBuyFule = 15,
        tpBuyCoin = 16,
    }
}

namespace BUIGoodsData
{
    /// <summary>
    /// Here uigmWebPoptipOpen and uigmWebPoptipClose are 5 and 6, while UIModeData.ModeMsgType
    /// gives the same names to 1 and 2, so the enum a name comes from decides its number.
    /// </summary>
    public enum BUIGoodsMsg : int
    {
        uigmUpShowMsg = 1,
        uigmBuyGoods = 2,
        uigmPoptipOpen = 3,
        uigmPoptipClose = 4,
        uigmWebPoptipOpen = 5,
        uigmWebPoptipClose = 6,
    }
}

namespace BUISettleUnlimitedData
{
    public enum BUISettleUnlimitedMsg : int
    {
        sumUpdateUnlimitedInfoMsg = 1,
        sumPopupTipModOpen = 2,
        sumPopupTipModClose = 3,
    }
}

namespace BUITaskData
{
    public enum BUITaskMsg : int
    {
        tmUpDailyInfoMsg = 1,
        tmUpAchievementInfoMsg = 2,
        tmOpenChestRewardPlane = 3,
        tmCloseChestRewardPlane = 4,
        tmOnChestRewardReceived = 5,
        tmpSetAcheviePopupState = 6,
        tmOnAchevieRewardReceived = 7,
    }
}

namespace UIFailData
{
    public enum FailMsgType : int
    {
        fmtPopupTipModOpen = 1,
        fmtPopupTipModClose = 2,
    }
}

namespace UIHangarData
{
    /// <summary>
    /// Members with literal values are the distinct IDs: 1–3, 5–13 and 115–169, with 2 and 6
    /// written further down. Every member assigned another member's name is an alias of that
    /// number, so two aliases of one value cannot be separate case labels in one switch; the
    /// compiler rejects them as duplicates.
    /// </summary>
    public enum HangarMsgType : int
    {
        hmtUpPlaneShow = 1,
        hmtUpHeroLockState = 3,
        hmtUpPlaneMoveStart = 5,
        hmtPlaneUnlockSuccess = 7,
        hmtPlaneBreakSuccess = 8,
        hmtPlaneUltraEnhanceSuccess = 9,
        hmtRoleUnlockSuccess = 10,
        hmtRoleEnhanceSuccess = 11,
        hmtSelectRolePanel = 12,
        hmtSelectPlanePanel = 13,
        hmtUpHeroEnhance = 115,
        hmtPlaneAttackEnhance = 118,
        hmtPlaneAttackEnhanceMost = 119,
        hmtPlaneDefenseEnhance = 123,
        hmtPlaneDefenseEnhanceMost = 124,
        hmtPlaneTrudgeEnhance = 128,
        hmtPlaneTrudgeEnhanceMost = 129,
        hmtHeroSetUnlock = 133,
        hmtPlaneSetUnlock = 135,
        hmtPlaneBreak = 138,
        hmtGoFighte = 141,
        hmtConfirmPayModOpen = 157,
        hmtFighterSelectStart = 166,
        hmtPlaneUltraEnhance = 169,
        hmtFightedState = 2,
        hmtPlaneItemChanged = 6,
        /// <summary>
        /// Aliases start here: for example, hmtPlaneAttEnhance, hmtUpPlaneAttEnhanceClick and
        /// hmtAttributeChangeAtt all equal 118, the value of hmtPlaneAttackEnhance.
        /// </summary>
        hmtPlaneItemDrag = hmtUpPlaneMoveStart,
        hmtHeroState = hmtUpHeroLockState,
        hmtRoleUnlock = hmtUpHeroLockState,
        hmtFighterRageEffect = hmtUpPlaneShow,
        hmtPlaneAttribute = hmtUpPlaneShow,
        hmtFightAttribute = hmtUpPlaneShow,
        hmtMyPlaneAfterUpgrade = hmtPlaneBreakSuccess,
        hmtEnhanceAttribute = hmtPlaneUltraEnhanceSuccess,
        hmtRoleBtn = hmtSelectRolePanel,
        hmtChangeRoloe = hmtSelectRolePanel,
        hmtPlaneBtn = hmtSelectPlanePanel,
        hmtRoleEnhance = hmtUpHeroEnhance,
        hmtReqEnhanceRole = hmtUpHeroEnhance,
        hmtUpHeroEnhanceClick = hmtUpHeroEnhance,
        hmtPlaneAttEnhance = hmtPlaneAttackEnhance,
        hmtUpPlaneAttEnhanceClick = hmtPlaneAttackEnhance,
        hmtAttributeChangeAtt = hmtPlaneAttackEnhance,
        hmtPlaneAttEnhanceMost = hmtPlaneAttackEnhanceMost,
        hmtPlaneHpEnhance = hmtPlaneDefenseEnhance,
        hmtHpEnhance = hmtPlaneDefenseEnhance,
        hmtAttributeChangeHP = hmtPlaneDefenseEnhance,
        hmtPlaneHpEnhanceMost = hmtPlaneDefenseEnhanceMost,
        hmtPlaneCrtEnhance = hmtPlaneTrudgeEnhance,
        hmtDctEnhance = hmtPlaneTrudgeEnhance,
        hmtEnhanceTrude = hmtPlaneTrudgeEnhance,
        hmtAttributeChangeCrt = hmtPlaneTrudgeEnhance,
        hmtPlaneCrtEnhanceMost = hmtPlaneTrudgeEnhanceMost,
        hmtRoleBuy = hmtHeroSetUnlock,
        hmtUpRoleUnLockReq = hmtHeroSetUnlock,
        hmtUpHeroUnlockClick = hmtHeroSetUnlock,
        hmtPlaneBuy = hmtPlaneSetUnlock,
        hmtUpPlaneEquipReq = hmtPlaneSetUnlock,
        hmtPlaneBreakThrought = hmtPlaneBreak,
        hmtUpPlaneBreakReq = hmtPlaneBreak,
        hmtBreakThrough = hmtPlaneBreak,
        hmtPlaneGoFight = hmtGoFighte,
        hmtReqPurchaseForEnhanceFighter = hmtPlaneUltraEnhance,
    }

    /// <summary>
    /// The enums below cast HangarMsgType members to int, so their values follow the hangar enum;
    /// changing hmtConfirmPayModOpen from 157 changes hmtConfirmPayModStand with it.
    /// </summary>
    public enum ConfirmPayModuleHMsg : int
    {
        hmtConfirmPayModStand = (int)HangarMsgType.hmtConfirmPayModOpen,
    }

    public enum CurrencyModType : int
    {
        hmtCurrencyUpdate = 1,
    }

    /// <summary>
    /// hmtShowPlaneInit is 1, the same number as ShowRoleModType.hmtShowRoleInit, so only the enum
    /// type separates the plane and role messages.
    /// </summary>
    public enum ShowPlaneModType : int
    {
        hmtShowPlaneInit = (int)HangarMsgType.hmtUpPlaneShow,
        hmtShowPlaneUnlock = (int)HangarMsgType.hmtPlaneUnlockSuccess,
        hmtShowBreakthrothPanelInit = (int)HangarMsgType.hmtPlaneBreakSuccess,
        hmtPlaneUltraUp = (int)HangarMsgType.hmtPlaneUltraEnhanceSuccess,
        hmtShowAttPanelInit = (int)HangarMsgType.hmtPlaneAttackEnhance,
        hmtShowHpPanelInit = (int)HangarMsgType.hmtPlaneDefenseEnhance,
        hmtShowCrtPanelInit = (int)HangarMsgType.hmtPlaneTrudgeEnhance,
        hmtRMHooker = (int)HangarMsgType.hmtFighterSelectStart,
    }

    public enum ShowRoleModType : int
    {
        hmtShowRoleInit = (int)HangarMsgType.hmtUpPlaneShow,
        hmtShowRoleUnlock = (int)HangarMsgType.hmtRoleUnlockSuccess,
        hmtShowRoleEnhanceEffect = (int)HangarMsgType.hmtRoleEnhanceSuccess,
    }

    /// <summary>
    /// These are built from alias names, but they resolve to 118, 123, 128 and 141.
    /// </summary>
    public enum HangarComponentType : int
    {
        hctFightAticleAttEnh = (int)HangarMsgType.hmtPlaneAttEnhance,
        hctFightAticleHpEnh = (int)HangarMsgType.hmtPlaneHpEnhance,
        hctFightAticleCrtEnh = (int)HangarMsgType.hmtPlaneCrtEnhance,
        hctGohtFight = (int)HangarMsgType.hmtPlaneGoFight,
    }

    public enum PayState : int
    {
        PIECES2 = 4,
        DIAMOND2 = 6,
    }
}

namespace UILigeanceData
{
    /// <summary>
    /// Starts at 1 with no zero member, so an uninitialized EZoneState holds 0, which matches none
    /// of the six states.
    /// </summary>
    public enum EZoneState : int
    {
        zsLock = 1,
        zsNeedToUnlock = 2,
        zsCanLevy = 3,
        zsCanLevyUpgrade = 4,
        zsDoingLevy = 5,
        zsWaitCollection = 6,
    }

    /// <summary>
    /// Values are grouped by hundreds: 1xx for zone refreshes and 3xx for popups. lmtRefreshMap is
    /// another name for 102.
    /// </summary>
    public enum LigeanceMsgType : int
    {
        lmtRefreshZoneInfo = 101,
        lmtRefreshZoneContent = 102,
        lmtPopupTip = 301,
        lmtPopupConfirmChanllenge = 302,
        lmtPopupConfirmOnhook = 303,
        lmtPopupConfirmSpeedup = 304,
        lmtPopupCompleteChallenge = 305,
        lmtRefreshMap = lmtRefreshZoneContent,
    }

    /// <summary>
    /// Each box kind reuses the number of its confirm-popup message, 302 to 304.
    /// </summary>
    public enum ModalBoxType : int
    {
        UnLock = (int)LigeanceMsgType.lmtPopupConfirmChanllenge,
        Onhook = (int)LigeanceMsgType.lmtPopupConfirmOnhook,
        FullCount = (int)LigeanceMsgType.lmtPopupConfirmSpeedup,
    }
}

namespace UIMapData
{
    /// <summary>
    /// Values are grouped by hundreds: 1xx for map data and clicks, 2xx for the mopup-ticket box,
    /// 3xx for the mopup confirm box, 4xx for tip popups and 5xx for the bonus-level confirm box.
    /// </summary>
    public enum MapMsgType : int
    {
        mmtNone = 0,
        mmtMapInitModData = 101,
        mmtMapRefreshData = 102,
        mmtChapterListShow = 103,
        mmtClickChapterBtn = 104,
        mmtClickLevelBtn = 105,
        mmtRefreshLevelInfoMod = 106,
        mmtRefreshChapterPageMod = 107,
        mmtRefreshSelectPageMod = 108,
        mmtRefreshBonusLevelMod = 109,
        mmtLackMopupTicketModOpen = 201,
        mmtLackMopupTicketModClose = 202,
        mmtConfirmMopupModOpen = 301,
        mmtConfirmMopupModClose = 302,
        mmtConfirmMopupModYesBtn = 303,
        mmtPopTipModClose = 401,
        mmtPopTipModMopupNoConditionOpen = 402,
        mmtPopTipModMopupSuccessOpen = 403,
        mmtPopTipModFightNoConditionOpen = 404,
        mmtConfirmBonusLevelModOpen = 501,
        mmtConfirmBonusLevelModClose = 502,
        mmtConfirmBonusLevelModYesBtn = 503,
        /// <summary>
        /// mmtClickBonusLevelBtn shares 501 with mmtConfirmBonusLevelModOpen, and the count-max tip
        /// shares 404 with the fight-no-condition tip, so a handler cannot tell either pair apart
        /// by value.
        /// </summary>
        mmtClickBonusLevelBtn = mmtConfirmBonusLevelModOpen,
        mmtPopTipModMopupCountMaxOpen = mmtPopTipModFightNoConditionOpen,
    }

    public enum MapComponentMsgType : int
    {
        cmtClickChapterTge = (int)MapMsgType.mmtClickChapterBtn,
    }
}

namespace UIModeData
{
    public enum ModeMsgType : int
    {
        uigmWebPoptipOpen = 1,
        uigmWebPoptipClose = 2,
        uigmWebPoptipConfirm = 3,
    }
}

namespace UIRankingData
{
    /// <summary>
    /// rmtRefreshType is an alias of rmtRefreshRankInfo (101).
    /// </summary>
    public enum RankMsgType : int
    {
        rmtRefreshRankInfo = 101,
        rmtPoptip = 102,
        rmtRefreshType = rmtRefreshRankInfo,
    }
}

namespace UIUnlimitedLevelData
{
    /// <summary>
    /// 2xx is the confirm box and 3xx the lack-fuel box, each with open at x01 and close at x02.
    /// </summary>
    public enum UnlimitedLevelMsgType : int
    {
        umtConfirmOpen = 201,
        umtConfirmClose = 202,
        umtLackFuelOpen = 301,
        umtLackFuelClose = 302,
    }
}

namespace UIVIPData
{
    /// <summary>
    /// 1xx is the lack-diamond box with open, close, yes and no; 2xx is the tip popup; vmtUpShowMsg
    /// stands alone at 301.
    /// </summary>
    public enum VIPMsgType : int
    {
        vmtLackDiamModOpen = 101,
        vmtLackDiamModClose = 102,
        vmtLackDiamModYes = 103,
        vmtLackDiamModNo = 104,
        vmtPopupTipModOpen = 201,
        vmtPopupTipModClose = 202,
        vmtPopupTipModConfirm = 203,
        vmtUpShowMsg = 301,
    }
}
