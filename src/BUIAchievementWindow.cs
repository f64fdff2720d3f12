/*
 * Hosts the achievement screen: an achievement list, a daily task list, a task chest progress bar,
 * an image module, a chest reward panel and an achievement reward popup. Init first fills the
 * module fields through InitAllUIModule, then shows the daily and progress modules, hides the
 * achievement and image modules and closes both panels at once. Each module reports back through
 * OnUIModuleCall or OnModuleCall, and the window refreshes the module involved. It then passes a
 * claim count to TableControllerModel as a string: GetSureReceiveTreasure under HParam 1 and
 * GetSureReceiveAchievement under HParam 2. UpDailyInfo is handed to BBase.MY.RegisterUpTaskInfo
 * during setup and removed again in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;

public class BUIAchievementWindow : DeskTop
{
    #region 需要程序赋值的对象成员
	/// <summary>
	/// InitAllUIModule overwrites this field and the next four with GetModuleByType, so any
	/// inspector value for them is replaced.
	/// </summary>
	public BUIAchievementWindowControllerModel TableControllerModel;
    public BUIAchievementModule AchievementModule;
    public BUIDailyTaskModule DailyModule;
    public BUIAWTaskChestProgressModule ChestProgressMod;
    public BUIAWImageModule ImageMod;
    /// <summary>
    /// Kept when set in the inspector; only a null value is looked up among children, including
    /// inactive ones.
    /// </summary>
    public BUIChestContentShowModule ChestRewardPlaneModel;
    public BUIAchievePopupPlane AchievementPopupPlaneModule;
    #endregion
    [Header("音效：")]
    public ICSoundEFF Mod_SE_NormalBt;
    public ICSoundEFF Mod_SE_ReturnBt;

    public BUIChestItemPoP m_ChestPop;
    public BUIChestItemPoP ChestPop
    {
        get
        {
            return m_ChestPop;
        }
        set
        {
            m_ChestPop = value;
        }
    }

    /// <summary>
    /// InitAllUIModule has to run first so the module fields are filled before their GameObjects
    /// are switched on or off below.
    /// </summary>
    protected override IEnumerator<int> Init()
    {
		InitAllUIModule ();

		InitMappingNodeList();

        //统计界面，先将次项关闭
        if (AchievementModule != null)
        {
            AchievementModule.gameObject.SetActive(false);
        }
        if (ImageMod != null)
        {
            ImageMod.gameObject.SetActive(false);
        }

        if (DailyModule != null)
        {
            DailyModule.gameObject.SetActive(true);
        }
        if (ChestProgressMod != null)
        {
            ChestProgressMod.gameObject.SetActive(true);
        }
        if (ChestRewardPlaneModel != null)
        {
            // Both panels close immediately rather than animating, so they are hidden from the
            // first frame.
            ChestRewardPlaneModel.CloseModuleImmediate();
        }
        if (AchievementPopupPlaneModule != null)
        {
            AchievementPopupPlaneModule.CloseModuleImmediate();
        }
        base.Init();

        yield return 0;
    }

	public override void InitAllUIModule ()
	{
        base.InitAllUIModule();

        TableControllerModel = this.GetModuleByType<BUIAchievementWindowControllerModel>();
        AchievementModule = this.GetModuleByType<BUIAchievementModule>();
        DailyModule = this.GetModuleByType<BUIDailyTaskModule>();
        ChestProgressMod = this.GetModuleByType<BUIAWTaskChestProgressModule>();
        ImageMod = this.GetModuleByType<BUIAWImageModule>();


        if (ChestRewardPlaneModel == null)
        {
            ChestRewardPlaneModel = GetComponentInChildren<BUIChestContentShowModule>(true);
        }
        if (AchievementPopupPlaneModule == null)
        {
            AchievementPopupPlaneModule = GetComponentInChildren<BUIAchievePopupPlane>(true);
        }

        //告诉管控制我的类型
        //1.成就 2. Dailly 3.任务进度宝箱 4.图文
        if (TableControllerModel != null)
        {
            // The controller gets no data array; it only receives the count strings sent below.
            TableControllerModel.InitBaseMoudle(this, null);
            //传回领取情况
            if (BBase.MY != null)
            {
                // HParam 1 carries the treasure count and HParam 2 the achievement count; both are
                // sent as decimal strings.
                TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveTreasure().ToString(), 1);
                TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveAchievement().ToString(), 2);
            }
        }

        if (BBase.MY != null)
        {
            // The same method group is passed to UnRegisterUpTaskInfo in OnDestroy, so one
            // registration is paired with one removal.
            BBase.MY.RegisterUpTaskInfo(UpDailyInfo);

            if (AchievementModule != null)
            {
                // Each list module gets an array copy of its list from BBase.MY; HParam 2 then
                // refreshes achievements and HParam 1 refreshes dailies.
                AchievementModule.InitBaseMoudle(this, BBase.MY.GetAchievementList().ToArray());
                AchievementModule.CallUIModuleDo(string.Empty, 2);
            }

            if (DailyModule != null)
            {
                DailyModule.InitBaseMoudle(this, BBase.MY.GetDailyList().ToArray());
                DailyModule.CallUIModuleDo(string.Empty, 1);
            }

        }

        if (ChestProgressMod != null)
        {
            ChestProgressMod.InitBaseMoudle(this, null);
        }

        if (ImageMod != null)
        {
            ImageMod.InitBaseMoudle(this, null);
        }
	}

    void Awake()
    {
        if (ChestPop == null)
        {
            // Called without the includeInactive flag, so a BUIChestItemPoP under an inactive
            // child is not found here.
            ChestPop = GetComponentInChildren<BUIChestItemPoP>();
        }
    }

    /// <summary>
    /// If this runs before InitAllUIModule, the module fields may still be null, and the null
    /// checks then skip the refresh.
    /// </summary>
    void OnEnable()
    {
        //每次显示时刷新页面
        if (AchievementModule != null)
        {
            AchievementModule.CallUIModuleDo(string.Empty, 2);
        }
        if (DailyModule != null)
        {
            DailyModule.CallUIModuleDo(string.Empty, 1);
        }
        if (TableControllerModel != null && BBase.MY != null)
        {
            TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveTreasure().ToString(), 1);
            TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveAchievement().ToString(), 2);
        }
    }
    void OnDestroy()
    {
        if (BBase.MY != null)
        {
            BBase.MY.UnRegisterUpTaskInfo(UpDailyInfo);
        }
    }

    /// <summary>
    /// 刷新日常任务信息
    /// </summary>
    public void UpDailyInfo()
    {
        // Unlike OnEnable, there are no null checks: DailyModule, TableControllerModel and
        // BBase.MY must all be set when this fires.
        DailyModule.CallUIModuleDo(string.Empty, 1);
        TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveTreasure().ToString(), 1);
    }

    public void PlaySoundEff(bool _bool)
    {
    }

	/// <summary>
	/// The sender's type picks one branch of the else-if chain, and HParam picks the action inside
	/// it. The call is always passed on to the base window afterwards.
	/// </summary>
	public override void OnUIModuleCall (BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
	{
        //刷新成就模块
        if (_Who is BUIAchievementModule)
        {
            if (_HParam == 2)
            {
                AchievementModule.CallUIModuleDo(string.Empty, 2);
                TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveAchievement().ToString(), 2);
            }
        }
        //刷新Dailly
        else if (_Who is BUIDailyTaskModule)
        {
            if (_HParam == 1)
            {
                DailyModule.CallUIModuleDo(string.Empty, 1);
                TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveTreasure().ToString(), 1);
            }
            else if(_HParam== 4)
            {
                // HParam 4 from the daily module is sent on to the reward panel as HParam 4 with
                // no data; if the panel is missing, the count update is skipped as well.
                if (ChestRewardPlaneModel != null)
                {
                    ChestRewardPlaneModel.CallUIModuleDo(string.Empty, 4);
                    TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveTreasure().ToString(), 1);
                }
            }
            else if (_HParam == 3)
            {
                // HParam 3 sends LParam and the data array through to the reward panel unchanged.
                ChestRewardPlaneModel.CallUIModuleDo(string.Empty, 3, _LParam, _Data);
                TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveTreasure().ToString(), 1);
            }
        }
        //刷新任务进度条
        else if (_Who is BUIAWTaskChestProgressModule)
        {
            if (_HParam == 1)
            {
                ChestProgressMod.CallUIModuleDo(string.Empty, 1);
            }
        }
        //刷新图文模块
        else if (_Who is BUIAWImageModule)
        {
        }

        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);
	}

    public override void OnModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object _Data)
    {
        // The base handler runs first. The checks below are separate ifs, so every type check is
        // tested for each call.
        base.OnModuleCall(_Who, _Msg, _HParam, _LParam, _Data);

        if (_Who is BUIAchievementModule)
        {
            switch (_HParam)
            {
                case 6:
                    {
                        // Only an AchievementTask payload opens the popup; any other data under
                        // HParam 6 is ignored.
                        if (_Data is BTaskData.AchievementTask)
                        {
                            //弹窗奖励框
                            AchievementPopupPlaneModule.CallModuleDo(string.Empty, 6, 0, _Data);
                            TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveAchievement().ToString(), 2);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        if (_Who is BUIChestContentShowModule)
        {
            if (_HParam == 5 && _Data is List<BGiftData.ItemData>)
            {
                // The item list from the reward panel is passed with argument 2, the same value
                // the popup branch uses, before the treasure count is refreshed.
                BBase.MY.GetChestGift((List<BGiftData.ItemData>)_Data, 2);
                TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveTreasure().ToString(), 1);
            }

            if(_HParam== 1)
            {
                // HParam 1 from the reward panel only refreshes the daily list, not the controller
                // counts.
                DailyModule.CallUIModuleDo(string.Empty, 1);
            }
        }

        if(_Who is BUIAchievePopupPlane)
        {
            if(_HParam == 2 && _Data is List<BGiftData.ItemData>)
            {
                BBase.MY.GetChestGift((List<BGiftData.ItemData>)_Data, 2);
                // After the popup's items are handed over, the achievement list and the
                // achievement count are refreshed so the claimed entry shows its new state.
                AchievementModule.CallUIModuleDo(string.Empty, 2);
                TableControllerModel.CallUIModuleDo(BBase.MY.GetSureReceiveAchievement().ToString(), 2);
            }
        }
    }

    /// <summary>
    /// Plays the return sound when one is assigned, then opens the main window.
    /// </summary>
    public void OnReturn()
    {
        if (Mod_SE_ReturnBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBt);
        }

        DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
    }
}
