/*
 * Combat-scene window table: GetWindow maps each EDTWindowType to a prefab and builds the instance
 * on first request, caching it in the matching mDT field so later opens reuse it. The resurgence
 * type opens a dialog instead and returns null, so DTRoot.Open keeps the current window. Clear
 * destroys every instance built so far.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;

public class DTRoot_CombatScene : DTRoot
{
    /// <summary>
    /// Each Mod_ prefab pairs with an mDT field holding its lazily created copy under this root.
    /// </summary>
    [Header("DTRoot_CombatScene:")]
    public DeskTop Mod_Ready;
    protected DeskTop mDTReady = null;
    //战斗中
    public DeskTop Mod_Battle;
    protected DeskTop mDTBattle = null;
    //结算
    public DeskTop Mod_Settle;
    protected DeskTop mDTSettle = null;
    //奖励
    public DeskTop Mod_Reward;
    protected DeskTop mDTReward = null;
    //游戏失败
    public DeskTop Mod_GameFailed;
    protected DeskTop mDTGameFailed = null;
    //游戏胜利
    public DeskTop Mod_GameSuccess;
    protected DeskTop mDTGameSuccess = null;
    /// <summary>
    /// Prefab and cached copy for EDT_CS_GameOCC.
    /// </summary>
    public DeskTop Mod_GamOCC;
    protected DeskTop mDTGamOCC = null;
    //战斗失败
    public DeskTop Mod_Fail;
    protected DeskTop mDTFail = null;
    //战斗结算（无尽模式）
    public DeskTop Mod_SettleUnlimited;
    protected DeskTop mDTSettleUnlimited = null;
    //击杀模式胜利
    public DeskTop Mod_KillingSuccess;
    protected DeskTop mDTKillingSuccess = null;
    //击杀模式失败
    public DeskTop Mod_KillingFail;
    protected DeskTop mDTKillingFail = null;

    /// <summary>
    /// Dialog opened for EDL_CS_Resurgence rather than a DeskTop window.
    /// </summary>
    public Dialog Resurgence;

    /// <summary>
    /// Called by DTRoot.Open; a null result leaves the current window open.
    /// </summary>
    protected override DeskTop GetWindow(EDTWindowType _windowtype)
    {
        switch (_windowtype)
        {
            // EDT_None yields null, so Open changes nothing.
            case EDTWindowType.EDT_None:
                return null;
            case EDTWindowType.EDT_CS_Ready:
                // First request creates the copy; a null prefab leaves the field null, so each
                // later request tries again.
                if (mDTReady == null)
                {
                    mDTReady = CreateWindow(Mod_Ready);
                }
                return mDTReady;
            case EDTWindowType.EDT_CS_Battle:
                if (mDTBattle == null)
                {
                    mDTBattle = CreateWindow(Mod_Battle);
                }
                return mDTBattle;
            case EDTWindowType.EDT_CS_Settle:
                if (mDTSettle == null)
                {
                    mDTSettle = CreateWindow(Mod_Settle);
                }
                return mDTSettle;
            case EDTWindowType.EDT_CS_Reward:
                if (mDTReward == null)
                {
                    mDTReward = CreateWindow(Mod_Reward);
                }
                return mDTReward;
            case EDTWindowType.EDT_CS_GameFailed:
                if (mDTGameFailed == null)
                {
                    mDTGameFailed = CreateWindow(Mod_GameFailed);
                }
                return mDTGameFailed;
            case EDTWindowType.EDT_CS_GameSuccess:
                if (mDTGameSuccess == null)
                {
                    mDTGameSuccess = CreateWindow(Mod_GameSuccess);
                }
                return mDTGameSuccess;
            case EDTWindowType.EDT_CS_GameOCC:
                if (mDTGamOCC == null)
                {
                    mDTGamOCC = CreateWindow(Mod_GamOCC);
                }
                return mDTGamOCC;
            case EDTWindowType.EDT_CS_Fail:
                if (mDTFail == null)
                {
                    mDTFail = CreateWindow(Mod_Fail);
                }
                return mDTFail;
            case EDTWindowType.EDT_US_SettleUnlimited:
                if (mDTSettleUnlimited == null)
                {
                    mDTSettleUnlimited = CreateWindow(Mod_SettleUnlimited);
                }
                return mDTSettleUnlimited;
            case EDTWindowType.EDT_KS_KillingSuccess:
                if (mDTKillingSuccess == null)
                {
                    mDTKillingSuccess = CreateWindow(Mod_KillingSuccess);
                }
                return mDTKillingSuccess;
            case EDTWindowType.EDT_KS_KillingFail:
                if (mDTKillingFail == null)
                {
                    mDTKillingFail = CreateWindow(Mod_KillingFail);
                }
                return mDTKillingFail;
            // Runs on every request, since nothing is cached; a second request calls OpenDialog
            // again.
            case EDTWindowType.EDL_CS_Resurgence:
                {
                    if (Resurgence != null)
                    {
                        Resurgence.OpenDialog();
                    }
                }
                return null;
        }
        // Types not listed fall through here and get a fresh Ready copy on each call; it is not
        // stored in mDTReady, so Clear does not destroy it.
        return CreateWindow(Mod_Ready);
    }
    protected override void Clear()
    {
        base.Clear();
        // Only copies built by the cached cases are destroyed; each check skips types never
        // opened.
        if (mDTReady != null)
        {
            // Destroyed objects compare equal to null from the next frame under Unity's null
            // check, so a later GetWindow builds a fresh copy; the fields themselves are not
            // reset.
            GameObject.Destroy(mDTReady.gameObject);
        }
        if (mDTBattle != null)
        {
            GameObject.Destroy(mDTBattle.gameObject);
        }
        if (mDTSettle != null)
        {
            GameObject.Destroy(mDTSettle.gameObject);
        }
        if (mDTReward != null)
        {
            GameObject.Destroy(mDTReward.gameObject);
        }
        if (mDTGameFailed != null)
        {
            GameObject.Destroy(mDTGameFailed.gameObject);
        }
        if (mDTGameSuccess != null)
        {
            GameObject.Destroy(mDTGameSuccess.gameObject);
        }
        if (mDTGamOCC != null)
        {
            GameObject.Destroy(mDTGamOCC.gameObject);
        }
        if (mDTFail != null)
        {
            GameObject.Destroy(mDTFail.gameObject);
        }
        if (mDTSettleUnlimited != null)
        {
            GameObject.Destroy(mDTSettleUnlimited.gameObject);
        }
        if (mDTKillingSuccess != null)
        {
            GameObject.Destroy(mDTKillingSuccess.gameObject);
        }
        if (mDTKillingFail != null)
        {
            GameObject.Destroy(mDTKillingFail.gameObject);
        }
    }
}
