/*
 * Main-scene root that maps window types to desktops and dialogs and spawns UI effects. GetWindow
 * creates each desktop from its prefab on first request and caches it, so later requests for the
 * same type reuse that instance. Dialog types only open an existing Dialog and return no desktop.
 * Clear destroys the cached desktops, and ShowEffect clones an effect prefab under this root.
 * Awake publishes the instance through the static MainScene field.
 */
using NL.U3D.UI.WindowFram;
using UnityEngine;

public class DTRoot_MainScene : DTRoot {

    /// <summary>
    /// Each Mod_ prefab is paired with an mDT field that caches the desktop GetWindow builds from
    /// it.
    /// </summary>
    [Header("DTRoot_MainScene:")]
    public DeskTop Mod_Main;
    protected DeskTop mDTMain;

    public DeskTop Mod_Map;
    protected DeskTop mDTMap;

    public DeskTop Mod_Store;
    protected DeskTop mDTStore;

    public DeskTop Mod_DiamStore;
    protected DeskTop mDTDiamStore;

    public DeskTop Mod_Unlimited;
    protected DeskTop mDTUnlimited;

    public DeskTop Mod_Achievement;
    protected DeskTop mDTAchievement;

    public DeskTop Mod_Hangar;
    protected DeskTop mDTHangar;

    public DeskTop Mod_Ligeance;
    protected DeskTop mDTLigeance;

    public DeskTop Mod_Ranking;
    protected DeskTop mDTRanking;

    public DeskTop Mod_Mode;
    protected DeskTop mDTMode;

    public DeskTop Mod_VIP;
    protected DeskTop mDTVIP;

    public DeskTop Mod_Manual;
    protected DeskTop mDTManual;

    public DeskTop Mod_Activity;
    protected DeskTop mDTActivity;

    /// <summary>
    /// Dialogs that GetWindow opens in place instead of building them as desktops.
    /// </summary>
    public Dialog CoinStore;
    public Dialog FuelStore;

    public Dialog NotYetOpen;

    /// <summary>
    /// Effect prefabs that GetUIEffect picks from and ShowEffect clones.
    /// </summary>
    public BUIComEFF Mod_UINormalEffect;
    public BUIComEFF Mod_UISpecialEffect;

    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened root and is null until a root has
    /// awakened.
    /// </summary>
    public static DTRoot_MainScene MainScene;

    protected override void Awake()
    {
        base.Awake();
        MainScene = this;
    }

    protected override DeskTop GetWindow(EDTWindowType _windowtype)
    {
        switch (_windowtype)
        {
            // EDT_None and EDT_MS_Main share mDTMain, so both return the same desktop.
            case EDTWindowType.EDT_None: //最外层界面管理
                {
                    if (mDTMain == null)
                    {
                        mDTMain = CreateWindow(Mod_Main);
                    }
                    return mDTMain;
                }
            case EDTWindowType.EDT_LastWindow://最外层界面管理
                {
                    // The last-window slot gets its own copy of the main prefab, separate from
                    // mDTMain.
                    if (mDTLastWindow == null)
                    {
                        mDTLastWindow = CreateWindow(Mod_Main);
                    }
                    return mDTLastWindow;
                }
            case EDTWindowType.EDT_MS_Main://最外层界面管理

                {
                    if (mDTMain == null)
                    {
                        mDTMain = CreateWindow(Mod_Main);
                    }
                    return mDTMain;
                }
            case EDTWindowType.EDT_MS_Map://最外层界面管理
                {
                    if (mDTMap == null)
                    {
                        mDTMap = CreateWindow(Mod_Map);
                    }
                    return mDTMap;
                }
            case EDTWindowType.EDT_MS_Store://最外层界面管理
                {
                    if (mDTStore == null)
                    {
                        mDTStore = CreateWindow(Mod_Store);
                    }
                    return mDTStore;
                }
            case EDTWindowType.EDT_MS_DiamStore://最外层界面管理
                {
                    if (mDTDiamStore == null)
                    {
                        mDTDiamStore = CreateWindow(Mod_DiamStore);
                    }
                    return mDTDiamStore;
                }
            case EDTWindowType.EDT_MS_Unlimited://最外层界面管理
                {
                    if (mDTUnlimited == null)
                    {
                        mDTUnlimited = CreateWindow(Mod_Unlimited);
                    }
                    return mDTUnlimited;
                }
            case EDTWindowType.EDT_MS_Achievement://最外层界面管理
                {
                    if (mDTAchievement == null)
                    {
                        mDTAchievement = CreateWindow(Mod_Achievement);
                    }
                    return mDTAchievement;
                }
            case EDTWindowType.EDT_MS_Hangar://最外层界面管理
                {
                    if (mDTHangar == null)
                    {
                        mDTHangar = CreateWindow(Mod_Hangar);
                    }
                    return mDTHangar;
                }
            case EDTWindowType.EDT_MS_Ligeance://最外层界面管理
                {
                    if (mDTLigeance == null)
                    {
                        mDTLigeance = CreateWindow(Mod_Ligeance);
                    }
                    return mDTLigeance;
                }
            case EDTWindowType.EDT_MS_Ranking://最外层界面管理
                {
                    if (mDTRanking == null)
                    {
                        mDTRanking = CreateWindow(Mod_Ranking);
                    }
                    return mDTRanking;
                }
            case EDTWindowType.EDT_MS_Mode://最外层界面管理
                {
                    if (mDTMode == null)
                    {
                        mDTMode = CreateWindow(Mod_Mode);
                    }
                    return mDTMode;
                }
            case EDTWindowType.EDT_MS_VIP://最外层界面管理
                {
                    if (mDTVIP == null)
                    {
                        mDTVIP = CreateWindow(Mod_VIP);
                    }
                    return mDTVIP;
                }
            case EDTWindowType.EDT_MS_Manual://最外层界面管理
                {
                    if (mDTManual == null)
                    {
                        mDTManual = CreateWindow(Mod_Manual);
                    }
                    return mDTManual;
                }
            case EDTWindowType.EDT_MS_Activity://最外层界面管理
                {
                    if (mDTActivity == null)
                    {
                        mDTActivity = CreateWindow(Mod_Activity);
                    }
                    return mDTActivity;
                }
            // Dialog types return null because the dialog opens itself and no desktop is created.
            // If the dialog is unassigned, nothing opens.
            case EDTWindowType.EDL_MS_CoinStore:
                {
                    if (CoinStore != null)
                    {
                        CoinStore.OpenDialog();
                    }
                    return null;
                }
            case EDTWindowType.EDL_MS_FuelStore:
                {
                    if (FuelStore != null)
                    {
                        FuelStore.OpenDialog();
                    }
                    return null;
                }
            case EDTWindowType.EDL_MS_NotYetOpen:
                {
                    if (NotYetOpen != null)
                    {
                        NotYetOpen.OpenDialog();
                    }
                    return null;
                }
            // Unlisted types build a fresh main desktop on every call. It is not cached, so Clear
            // does not destroy it.
            default:
                return CreateWindow(Mod_Main);
        }
    }

    protected override void Clear()
    {
        base.Clear();
        // Destroys the desktops cached by GetWindow once the base cleanup has run.
        Destroy(mDTMain);
        Destroy(mDTMap);
        Destroy(mDTStore);
        Destroy(mDTDiamStore);
        Destroy(mDTUnlimited);
        Destroy(mDTAchievement);
        Destroy(mDTHangar);
        Destroy(mDTLigeance);
        Destroy(mDTRanking);
        Destroy(mDTMode);
        Destroy(mDTVIP);
        Destroy(mDTManual);
    }
    public void ShowEffect(EUIEffectType _EffectType)
    {
        BUIComEFF CurEFF = GetUIEffect(_EffectType);
        if (CurEFF == null)
        {
            return;
        }
        // Each call clones the prefab, so repeated calls stack separate effect instances under the
        // root.
        BUIComEFF TmpEffect = Instantiate(CurEFF);
        // A clone of an inactive prefab is inactive too, so it is switched on here.
        if (!TmpEffect.gameObject.activeInHierarchy)
        {
            TmpEffect.gameObject.SetActive(true);
        }
        // Parenting keeps the world placement, so the local rotation, position and scale are reset
        // afterwards. This places the effect at the root's origin at unit scale.
        TmpEffect.transform.SetParent(this.transform);
        TmpEffect.transform.localEulerAngles = Vector3.zero;
        TmpEffect.transform.localPosition = Vector3.zero;
        TmpEffect.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Returns null for effect types not listed here or for prefabs not assigned, which makes
    /// ShowEffect return early.
    /// </summary>
    private BUIComEFF GetUIEffect(EUIEffectType _EffectType)
    {
        BUIComEFF tmpCDPlate = null;
        switch (_EffectType)
        {
            case EUIEffectType.EET_Normal:
            {
                if (Mod_UINormalEffect != null)
                {
                    tmpCDPlate = Mod_UINormalEffect;
                }
                break;
            }
            case EUIEffectType.EET_Special:
            {
                if (Mod_UISpecialEffect != null)
                {
                    tmpCDPlate = Mod_UISpecialEffect;
                }
                break;
            }
        }
        return tmpCDPlate;
    }
}
