/// <summary>
/// Defines game-wide enums for achievements, purchases, windows, modes, web requests, items and UI
/// states, mostly with values grouped by tens or hundreds, plus alias members that repeat a value.
/// The first values of BSAchieveType look like bits (1, 2, 4, 8), but the later ones are not powers
/// of two, so OR-ing members collides: etSpriteRemove | etDispelOnce is 10, which is etLifeLose.
/// </summary>
public enum BSAchieveType : int
{
    etNone = 0,
    etRemove = 1,
    etSpriteRemove = 2,
    etRadSourceRemove = 4,
    etDispelOnce = 8,
    etLifeLose = 10,
    etSkillUse = 20,
    etMultiRemove = 30,
    etCombo = 40,
    etSpend = 50,
    etLevelSuccess = 100,
    etLevelFaild = 110,
    etAppStart = 900,
    etAppEnd = 910,
    etLevelStart = 920,
    etLevelEnd = 930,
}

public enum BSCollectType : int
{
    ctAmount = 0,
    ctTimes = 1,
}

public enum BSValid : int
{
    eeGloble = 0,
    eePlayer = 1,
    eeProgram = 2,
    eeLevel = 3,
    eeEvent = 4,
    eeSameEvent = 5,
}

public enum BShopType : int
{
    bstCoinShop = 1,
}

public enum BUAPointType : int
{
    apAny = 0,
    apNormalOnly = 1,
    apCRT = 11,
}

public enum BUDeadResultType : int
{
    drtEscape = 0,
    drtKilled = 1,
}

public enum BUFaceType : int
{
    ftNone = 0,
    ftFixed = 1,
    ftMoveDir = 2,
    ftTarget = 6,
    ftTargetVertical = 11,
}

/// <summary>
/// Values rise as the rank number rises, from rnr1 at 1 through the 301–400 bucket at 8, with
/// rnrInfinite at 9.
/// </summary>
public enum BUIRankState : int
{
    rnrNone = 0,
    rnr1 = 1,
    rnr2 = 2,
    rnr3 = 3,
    rnr4_20 = 4,
    rnr21_100 = 5,
    rnr101_200 = 6,
    rnr201_300 = 7,
    rnr301_400 = 8,
    rnrInfinite = 9,
}

public enum BUPlaneState : int
{
    PSNone = 0,
    PSLive = 1,
    PSDead = 2,
}

/// <summary>
/// brtOK is an alias of brtSuccess (0); every other member is a nonzero code, and 10 is unused.
/// </summary>
public enum BuyResultType : int
{
    brtSuccess = 0,
    brtNoEnoughCoin = 1,
    brtNoEnoughFuel = 2,
    brtNoEnoughDiam = 3,
    brtNoEnoughPatch = 4,
    brtNoEnoughGem = 5,
    brtNoEnoughSweepBond = 6,
    brtNoRole = 7,
    brtNoFighter = 8,
    brtNoCondition = 9,
    brtDataError = 11,
    brtHadOwned = 12,
    brtHadStageLevelMax = 13,
    brtHadLevelMax = 14,
    brtHadNotBroken = 15,
    brtOK = brtSuccess,
}

public enum ChapterTgeState : int
{
    clsNone = 0,
    clsLockedChapter = 1,
    clsUnlockedChapter = 2,
}

/// <summary>
/// Values are grouped by hundreds: 1xx EDT_MS, 2xx EDT_CS and EDT_US, 3xx EDL_MS, then 401, 501 and
/// 601–602. EDT_MS_ONLINESHOP is 2110, so a check for the 101–119 range misses it.
/// </summary>
public enum EDTWindowType : int
{
    EDT_None = 0,
    EDT_LastWindow = 1,
    EDT_MS_Main = 101,
    EDT_MS_Map = 102,
    EDT_MS_Store = 107,
    EDT_MS_DiamStore = 108,
    EDT_MS_ONLINESHOP = 2110,
    EDT_MS_Unlimited = 111,
    EDT_MS_Achievement = 112,
    EDT_MS_Hangar = 113,
    EDT_MS_Ligeance = 114,
    EDT_MS_Ranking = 115,
    EDT_MS_Mode = 116,
    EDT_MS_VIP = 117,
    EDT_MS_Manual = 118,
    EDT_MS_Activity = 119,
    EDT_CS_Battle = 201,
    EDT_CS_Settle = 202,
    EDT_CS_Reward = 203,
    EDT_CS_Ready = 204,
    EDT_CS_GameFailed = 205,
    EDT_CS_GameSuccess = 206,
    EDT_CS_GameOCC = 207,
    EDT_CS_Fail = 208,
    EDT_US_SettleUnlimited = 209,
    EDL_MS_CoinStore = 301,
    EDL_MS_FuelStore = 302,
    EDL_MS_NotYetOpen = 303,
    EDL_CS_Resurgence = 401,
    EDT_HS_Fail_Hangup = 501,
    EDT_KS_KillingSuccess = 601,
    EDT_KS_KillingFail = 602,
    /// <summary>
    /// These are aliases: dwtNone is 0, EDU_Hangar is 113 and EDU_Story_Down is 102.
    /// </summary>
    dwtNone = EDT_None,
    EDU_Hangar = EDT_MS_Hangar,
    EDU_Story_Down = EDT_MS_Map,
}

public enum EFightAttribureComType : int
{
    fatNone = 0,
    fatCrt = 1,
    fatHp = 2,
    fatAtt = 3,
}

public enum EGameCameraType : int
{
    gctNone = 0,
    gctMap = 1,
    gctOCC = 2,
    gctMain = 3,
    gctUI = 4,
    gctEffect = 5,
}

public enum EMessageBoxType : int
{
    EMBT_Default = 0,
    EMBT_Title = 1,
    EMBT_Cancel = 2,
}

public enum EMyLevelState : int
{
    lsNone = 0,
    lsFinish = 1,
}

public enum EPayDataType : int
{
    PDT_None = 0,
    PDT_Identity = 1,
    PDT_ItemString = 2,
}

public enum EPlaneAttr : int
{
    Attack = 0,
    Hp = 1,
    CRT = 2,
}

public enum ESDKType : int
{
    EST_PayDebug = 0,
    EST_Mzyw = 1,
    EST_Ydmm = 2,
}

public enum EUIEffectType : int
{
    EET_Normal = 1,
    EET_Special = 2,
}

public enum GameModeType : int
{
    gmtNone = 0,
    gmtNormal = 1,
    gmtUnlimitLevel = 2,
    gmtEatLevel = 3,
    gmtHangUpLevel = 4,
    gmtBonusLevel = 5,
    gmtKillingBattle = 6,
}

public enum GuideNodeDirType : int
{
    None = 0,
    LeftUp = 1,
    LeftDown = 2,
    RightUp = 3,
    RightDown = 4,
    Center = 5,
}

/// <summary>
/// Every failure code is negative, from plFaild (-1) to plTimeOver (-10), so a single check for a
/// value below zero covers all of them.
/// </summary>
public enum ICWebState : int
{
    plNone = 0,
    plLoading = 1,
    plSuccess = 2,
    plFaild = -1,
    plParamErr = -2,
    plNoPlatFormInfo = -3,
    plNoURL = -4,
    plTimeOver = -10,
}

/// <summary>
/// iutBag is 0, and each other use takes its own hundred, from 101 to 501.
/// </summary>
public enum ItemUseType : int
{
    iutBag = 0,
    iutUsing = 101,
    iutRole = 201,
    iutPlane = 301,
    iuiVipExp = 401,
    iuiGift = 501,
}

public enum KeyType : int
{
    kt1 = 1,
    kt2 = 2,
    kt3 = 3,
    kt4 = 4,
    kt5 = 5,
    kt6 = 6,
    kt7 = 7,
    kt8 = 8,
    kt9 = 9,
    kt10 = 10,
}

public enum LevelBtnState : int
{
    lbsNone = 0,
    lbsLockedLevel = 1,
    lbsUnfinishedLevel = 2,
    lbsFinishedLevel = 3,
}

public enum MoverState : int
{
    MS_Idle = 1,
    MS_Moving = 2,
}

/// <summary>
/// Values are spaced around olNormal (0), with olLow at -5 and olHigh at 5.
/// </summary>
public enum NIOrderLayer : int
{
    olLow = -5,
    olNormal = 0,
    olHigh = 5,
}

public enum NSActionType : int
{
    atNone = 0,
    atSelfDestroy = 1,
    atDestroyTarget = 2,
    atActiveTarget = 3,
    atDisactiveTarget = 4,
    atObjectCreate = 11,
    atMessageSend = 111,
}

public enum NSTranserLook : int
{
    tlNone = 0,
    tlTransDir = 1,
    tlAlwaysLookAt = 2,
}

public enum NodeState : int
{
    InitState = 0,
    CloneState = 1,
}

public enum OrderType : int
{
    otExchangeCoin = 1,
    otExchangeFuel = 2,
}

public enum OutlineFightMapUnlockState : int
{
    omsNone = 0,
    omsSuccess = 1,
    omsFail = 2,
}

/// <summary>
/// atNowLife (21) and atNowEnegy (22) sit 20 above atLife (1) and atEnegy (2).
/// </summary>
public enum PAAnnexType : int
{
    atLife = 1,
    atEnegy = 2,
    atDenfence = 5,
    atATT = 6,
    atNowLife = 21,
    atNowEnegy = 22,
    atFireSpeed = 101,
    atBBSpeed = 102,
    atBBSize = 103,
    atPower = 501,
    atMangSize = 601,
}

public enum QYTagType : int
{
    ttNone = 0,
    ttOne = 1,
    ttTwo = 2,
    ttThree = 3,
    ttFour = 4,
    ttFive = 5,
    ttSix = 6,
    ttSeven = 7,
    ttEight = 8,
    ttNine = 9,
    ttTen = 10,
}

public enum StatisticType : int
{
    st_Expenditure = 101,
    st_Buy = 201,
    st_Get = 301,
}

public enum UnlimitedRewardState : int
{
    rsSleep = 0,
    rsActive = 1,
    rsFinished = 2,
}

public enum UsingType : int
{
    utClone = 1,
    utMaping = 2,
}

public enum VipGiftState : int
{
    vrsLock = 0,
    vrsUnlock = 1,
    vrsHaveBought = 2,
}
