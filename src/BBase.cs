/*
 * Acts as a persistent root whose static fields let the rest of the game reach its managers,
 * filled in Awake from child components. It forwards event, guide and tower-cost calls to those
 * managers with null checks. Start loads the player's save one second later, then starts the
 * analytics and payment SDKs. Static helpers use PlayerPrefs to allow a refresh once per UTC day
 * or once per minute. Quit and pause hooks record play time (when a login time is set) and notify
 * the Android bridge, and three string callbacks store a user id, user name and sign on WebCenter.
 */
using NL;
using System;
using System.Globalization;
using UnityEngine;

public class BBase : MonoBehaviour
{
    /// <summary>
    /// Consecutive-day login count, kept in PlayerPrefs as text under LoginContis.
    /// </summary>
    public static int LoginContis;
    public static DateTime LoginTime;
    /// <summary>
    /// Total and today's play time in minutes, read at login and increased on quit.
    /// </summary>
    public static float GameLife;
    public static float GameLifeToday;

    /// <summary>
    /// Set in Awake; GetTowerFightCost returns 0 while it is null.
    /// </summary>
    protected static BBase Instance;
    public static BHangar HANGAR;
    public static BDepot DEPOT;
    public static BMap MAP;
    public static BUnlimitMap UnlimitMap;
    public static BForce FORCE;
    public static BSaving SAVING;
    public static BMy MY;
    public static GameSYSTEM SYSTEM;
    public static BTips BTIPS;
    public static BVipCenter VipCenter;
    public static BMarket Market;
    public static BTaskCenter TaskCenter;
    public static BOutlineFightManager OutLineFightManager;
    public static BGiftCenter GiftCenter;
    public static BShopManager LocalShopManager;
    public static SDKConnecter SDKCenter;
    public static BEventCenter EventCenter;
    public static BEventBehaviorManager EventManager;
    public static BFightManualCenter FightManualCenter;
    public static ICWebCenter WebCenter;


    /// <summary>
    /// Copied into the static DEBUG flag in Awake, so code without a reference to this object can
    /// read it.
    /// </summary>
    public bool IsDebug;

    public static bool DEBUG = false;
    /// <summary>
    /// Applied as Application.targetFrameRate in Awake.
    /// </summary>
    public int FPSLock = 30;

    public float TowerFightBaseCost = 10;

    public float TowerCostCoeffient = 0.1f;

    // Use this for initialization
    void Awake()
    {
        Application.targetFrameRate = FPSLock;
        // Keeps this object and its child managers across scene loads, so the static references
        // below stay valid.
        DontDestroyOnLoad(gameObject);

        DEBUG = IsDebug;

        Instance = this;

        // Each manager is the first matching component on this object or an active child. Any that
        // is not found stays null, which the forwarding helpers below check for.
        HANGAR = GetComponentInChildren<BHangar>();
        DEPOT = GetComponentInChildren<BDepot>();
        MAP = GetComponentInChildren<BMap>();
        FORCE = GetComponentInChildren<BForce>();
        SAVING = GetComponentInChildren<BSaving>();
        MY = GetComponentInChildren<BMy>();
        SYSTEM = GetComponentInChildren<GameSYSTEM>();
        BTIPS = GetComponentInChildren<BTips>();
        VipCenter = GetComponentInChildren<BVipCenter>();
        Market = GetComponentInChildren<BMarket>();
        TaskCenter = GetComponentInChildren<BTaskCenter>();
        UnlimitMap = GetComponentInChildren<BUnlimitMap>();
        OutLineFightManager = GetComponentInChildren<BOutlineFightManager>();
        GiftCenter = GetComponentInChildren<BGiftCenter>();
        LocalShopManager = GetComponentInChildren<BShopManager>();
        SDKCenter = GetComponentInChildren<SDKConnecter>();
        EventCenter = GetComponentInChildren<BEventCenter>();
        EventManager = GetComponentInChildren<BEventBehaviorManager>();
        FightManualCenter = GetComponentInChildren<BFightManualCenter>();
        WebCenter = GetComponentInChildren<ICWebCenter>();
    }

	/// <summary>
	/// Needs MY and SAVING from Awake; after the save is applied it activates event 1.
	/// </summary>
	public void LoadMy ()
	{
        MY.FromSaving(SAVING.Saving);
	    ActiveEvent(1);
    }

    // Use this for initialization
    private void Start()
    {
		// Deferred by one second, so it runs after the Start methods of objects present in the
		// first frame.
		Invoke("LoadMy", 1);

        InitTalkingDataSDK();

        SDKCenter.InitPaySDK();
    }

    /// <summary>
    /// Returns true at most once per UTC day for a key. The first call stores today's day-of-year
    /// and returns true, later calls that day return false, and a different day number is stored
    /// and returns true. For example, stored 45 and now 46 gives true and stores 46.
    /// </summary>
    public static bool RefeshIsOKByDay(string KeySave)
    {
        DateTime _nowTime = DateTime.UtcNow;
        if (PlayerPrefs.HasKey(KeySave))
        {
            int _saveTimeDay = PlayerPrefs.GetInt(KeySave);
            int _dayNow = _nowTime.DayOfYear;
            if (_dayNow - _saveTimeDay == 0)
            {
                return false;
            }
            PlayerPrefs.SetInt(KeySave, _nowTime.DayOfYear);
            return true;
        }
        else
        {
            PlayerPrefs.SetInt(KeySave, _nowTime.DayOfYear);
            return true;
        }
    }

    /// <summary>
    /// Same pattern per minute under the fixed key TestRefreshTime, with the UTC time saved as
    /// text. For example, saved 10:00:00 then now 10:00:40 gives false, and 10:01:05 gives true and
    /// saves the new time.
    /// </summary>
    public static bool RefreshByMinuteTest()
    {
        DateTime Now = DateTime.UtcNow;
        string KeySave = "TestRefreshTime";

        if (PlayerPrefs.HasKey(KeySave))
        {
            string _date = PlayerPrefs.GetString(KeySave);
            DateTime _saveTime = DateTime.Parse(_date);
            var _tss = (Now - _saveTime).TotalMinutes;
            if (_tss < 1)
            {
                return false;
            }
            else
            {
                PlayerPrefs.SetString(KeySave, Now.ToString());
                return true;
            }
        }
        else
        {
            PlayerPrefs.SetString(KeySave, Now.ToString());
            return true;
        }
    }

    /// <summary>
    /// This and the helpers below do nothing when the matching manager was not found in Awake.
    /// </summary>
    public static void ActiveEvent(int _EventID)
    {
        if (EventCenter != null)
        {
            EventCenter.MakeEventActive(_EventID);
        }
    }

    public static void AddEventMappingNode(BEventMappingNode _MappiongNode)
    {
        if (EventManager != null)
        {
            EventManager.AddMappingNode(_MappiongNode);
        }
    }

    public static void OnEventBehaviorFinished(BEventMappingNode _MappiongNode)
    {
        if (EventManager != null)
        {
            EventManager.OnEventStepFinished(_MappiongNode);
        }
    }

    public static void StartEvent(BBaseGuideNode _Handle)
    {
        if (EventManager != null)
        {
            EventManager.BeginEvent(_Handle);
        }
    }

    /// <summary>
    /// Cost is the layer plus TowerFightBaseCost, rounded up. For example, layer 3 gives 13 with
    /// base 10 and 14 with base 10.5. A negative layer or a missing instance gives 0.
    /// </summary>
    public static int GetTowerFightCost(int TowerLayer)
    {
        if (Instance != null && TowerLayer >= 0)
        {
            return Mathf.CeilToInt((float)TowerLayer + Instance.TowerFightBaseCost);
        }
        return 0;        
    }
    public void OnDestroy()
    {
        DestoryTalkingDataSDK();
    }
    private void InitTalkingDataSDK()
    {
        SdkDataListener.CSdkDataBasic tSdkData = CSdkDataListener.ScheduleFuncWithType(SdkDataListener.EnDataType.TalkingData);
        if(tSdkData != null)
        {
            tSdkData.initSdkData();
        }
    }
    private void DestoryTalkingDataSDK()
    {
        CSdkDataListener.ScheduleFuncWithType(SdkDataListener.EnDataType.TalkingData).SdkDestroy();
    }

    //更多Log记录
    private void GameStateLog()
    {
        // The streak grows when the last login was under two days ago and otherwise restarts at 1;
        // today's play time resets after at least one day. For example, a 1.5-day gap adds one to
        // the streak. ParseExact throws when LoginDate is absent or not in yyyy-MM-dd form.
        string loginConti = PlayerPrefs.GetString("LoginContis");
        int.TryParse(loginConti, out LoginContis);

        string loginLastDate = PlayerPrefs.GetString("LoginDate");
        DateTime lastLoginTime = DateTime.ParseExact(loginLastDate, "yyyy-MM-dd", CultureInfo.CurrentCulture);
        LoginTime = DateTime.Now;

        // The stored date parses as midnight, so the gap is measured from the start of that day.
        if ((LoginTime - lastLoginTime).TotalDays >= 1)
        {
            PlayerPrefs.SetFloat("TodayGameLife", 0);
        }
        GameLifeToday = PlayerPrefs.GetFloat("TodayGameLife");
        GameLife = PlayerPrefs.GetFloat("GameLife");

        if ((LoginTime - lastLoginTime).TotalDays < 2)
        {
            LoginContis += 1;
        }
        else
        {
            LoginContis = 1;
        }

        PlayerPrefs.SetString("LoginContis", LoginContis.ToString());
        PlayerPrefs.SetString("LoginDate", loginLastDate);
        PlayerPrefs.SetString("TotleGameLife", loginLastDate);
        PlayerPrefs.SetString("TodayGameLife", loginLastDate);
        PlayerPrefs.Save();
    }

    private void OnApplicationQuit()
    {
        // Nothing is written unless LoginTime was set earlier in the session.
        if (LoginTime == default(DateTime))
        {
            return;
        }
        DateTime exitTime = DateTime.Now;
        // Session minutes are added to both counters. For example, 25 minutes on top of 40 today
        // stores 65.
        float thisGameLife = (float)(exitTime - LoginTime).TotalMinutes;
        PlayerPrefs.SetFloat("TodayGameLife", GameLifeToday + thisGameLife);
        PlayerPrefs.SetFloat("GameLife", GameLife + thisGameLife);
        PlayerPrefs.Save();
    }
    public void GetUserId(string _UserId)
    {
        // Ignored when WebCenter was not found; the same holds for the name and sign setters
        // below.
        if (WebCenter != null)
        {
            WebCenter.MZUserId = _UserId;
            Debug.Log(string.Format("-=<MZUserId : {0}>=-", WebCenter.MZUserId));
        }
    }
    public void GetUserName(string _UserName)
    {
        if (WebCenter != null)
        {
            WebCenter.MZUserName = _UserName;
            Debug.Log(string.Format("-=<MZUserName : {0}>=-", WebCenter.MZUserName));
        }
    }
    public void GetSign(string _Sign)
    {
        if (WebCenter != null)
        {
            WebCenter.MZSign = _Sign;
            // Only a fixed marker is logged, not the sign value.
            Debug.Log("-=<MZSign received>=-");
        }
    }
    private void OnApplicationPause( bool pause)
    {
        // Any exception from the Android bridge is swallowed, so this callback never throws.
        try
        {
            if( pause)
            {
               BKCScheduleAndroidMethod.Instance.MzGameOnPause();
            }
            else
            {
               BKCScheduleAndroidMethod.Instance.MzGameOnResume();
            }
        } catch
        {
        }
    }   
}
