/*
 * Holds the player's saved progress as a PlayerInfo tree of serializable classes and converts it
 * to and from JSON with JsonFx. On Start, the base class loads the text returned by Read, falls
 * back to DefaultSaving when that text is empty, and deserializes it into Saving. The base Read
 * and Save do nothing. BSaving_Local overrides them to keep the JSON in PlayerPrefs under Key. The
 * rest of the game edits Saving in memory, and the changes last only once Save is called.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Pathfinding.Serialization.JsonFx;
using UnityEngine;

public class BSaving : MonoBehaviour
{
    public string Key;
    public PlayerInfo Saving;
    public string DefaultSaving = string.Empty;

    [System.Serializable]
    public class SFPlaneInfo
    {
        public int ID;
        public int Level;
        public int LV_ATT;
        public int LV_HP;
        public int LV_CRT;
        public int UnlockState;


        /// <summary>
        /// The upgrade levels start at 1. UnlockState is left at 0 by every constructor.
        /// </summary>
        public SFPlaneInfo() 
        {
            ID = 0;
            Level = 0;
            LV_ATT = 1;
            LV_HP = 1;
            LV_CRT = 1;
        }

        public SFPlaneInfo(int _id, int _lv)
        {
            ID = _id;
            Level = _lv;
            LV_ATT = 1;
            LV_HP = 1;
            LV_CRT = 1;
        }

        public SFPlaneInfo(int _id, int _lv, int _lvatt, int _lvhp, int _lvcrt)
        {
            ID = _id;
            Level = _lv;
            LV_ATT = _lvatt;
            LV_HP = _lvhp;
            LV_CRT = _lvcrt;
        }

        /// <summary>
        /// Each read builds a new object, so changes to it never touch a shared default.
        /// </summary>
        public static SFPlaneInfo Default
        {
            get
            {
                SFPlaneInfo item = new SFPlaneInfo(1, 1, 1, 1, 1);
                return item;
            }
        }
    }

    [System.Serializable]
    public class SFRoleInfo
    {
        public int ID;
        public int Level;
        public int UnlockState;
        public SFPlaneInfo[] Planes;

        /// <summary>
        /// Neither constructor creates Planes, so it stays null until it is assigned or filled from
        /// JSON.
        /// </summary>
        public SFRoleInfo() 
        {
            ID = 0;
            Level = 0;
        }

        public SFRoleInfo(int _id, int _lv)
        {
            ID = _id;
            Level = _lv;
        }
    }

    [System.Serializable]
    public class SFItemInfo
    {
        public int ID;
        public string Name;
        public int Count;
        public int Prior;
    }

    [System.Serializable]
    public class SFLevelInfo
    {
        public int ID;
        public int Star;
        public int HiScore;
        public long Date;
        public bool AllKillEnemy;
        public bool TreasureEnemy;
        public bool Perfect;
        public int LevelState;
        public int IntroCount;
        public BGItemReceiveState ScoreRewardReceive;
        public BGItemReceiveState AchevenmentRewardReceive;
    }

    [System.Serializable]
    public class SFChapterInfo
    {
        public int ID;
    }

    [System.Serializable]
    public class SFMap
    {
        public int HighestUnlimitFloor = 1;
        public int RestartUnlimitFloor = 1;
        public int NowUnlimitLevel = 1;
        public SFLevelInfo[] Levels;
        public SFLevelInfo[] StarLevels;
        public SFChapterInfo[] Chapters;

        public int LastLevel;
        public int MoverLevel;
        public float MapRota;
        public float MountRota;
        public float SkyRota;

        public int BonusLevel;
        public float BonusExp;

        public CustomLevelPlayCountInfo[] CustomPlayeCount; 

        public bool FirstPlayUnlimitLevel;
        public int NewUnlimitLevel;     //玩家此时即将打开的新关卡等级

        /// <summary>
        /// The arrays start empty rather than null, so a new map can be looped over without null
        /// checks. MoverLevel and the three unlimit floor values start at 1.
        /// </summary>
        public SFMap()
        {
            Levels = new SFLevelInfo[0];
            StarLevels = new SFLevelInfo[0];
            Chapters = new SFChapterInfo[0];
            CustomPlayeCount = new CustomLevelPlayCountInfo[0];
            MoverLevel = 1;
        }
    }

    [System.Serializable]
    public class SFStatistic
    {
        public int Enhance;
        public int ExpendCoin;
        public int ExpendDiam;
        public int ExpendFuel;
        public int ExpendMaterial;

        public int GetCoin;
        public int GetFuel;
        public int GetChip;
        public int GetGem;

        public int BuyCoin;
        public int BuyFuel;
        public int BuyChip;
        public int BuyGem;
        public int Date;

        //外传关卡失败数据
        public List<BOutlineMapFail> OutLineFaillList;

        public SFStatistic() 
        {
            Enhance = 0;
            ExpendCoin = 0;
            ExpendDiam = 0;
            ExpendFuel = 0;
            ExpendMaterial = 0;
            GetCoin = 0;
            GetFuel = 0;
            GetChip = 0;
            GetGem = 0;
            BuyCoin = 0;
            BuyFuel = 0;
            BuyChip = 0;
            BuyGem = 0;
            Date = 0;
            // The Clear after construction has no effect on a list that was just created.
            OutLineFaillList = new List<BOutlineMapFail>();
            OutLineFaillList.Clear();
        }
    }

    [System.Serializable]
    public class PlayerInfo
    {
        public SFRoleInfo[] Family;
        public SFMap Map;
        public SFStatistic Statistic;

        public int CurrentRole;
        public int CurrentPlane;
        public int Coin;
        public int Diam;
        public int Fuel;
        public int Star;

        public int LowGem;         //低阶宝石
        public int MediumGem;      //普通（中阶）宝石
        public int HighGem;        //高阶宝石
        public int SweepBond;      //徽章
        public int BackkomPatch;    //巴卡姆补丁
        public int GongGongPatch;   //工共补丁
        public int CuracaPatch;      //库拉卡补丁
        public int AlmightinessPatch;   //全能体补丁
        public int VipLevel;        //vip等级
        public int CurVipExp;       //当前vip经验
        public int MyCurNeedExp;    //还差多少vip经验
        public int CurrentBuyCoinCount;
        public int CurrentBuyFuelCount;

        public int BombSkillVolume;      //爆炸技能数量
        public int LaserSkillVolume;     //激光技能数量
        public int ShieldSkillVolume;    //护盾技能数量
        public int CurUsedTowerFightCount;  //当前使用总动员次数

        public int VipGiftData;     //vip礼包购买时间    

        public List<int> EventDatas;

        public List<BTaskData.DailyTask> DailyList;
        public List<BTaskData.ChestGift> ChestGift;
        public Dictionary<BTaskData.TaskType, List<BTaskData.DailyTask>> DailyDic;
        public List<BTaskData.AchievementTask> AchevenmentDic;

        public List<BItemSavingData> Bag;
        public List<int> Equipment;

        public List<BUnlockOutlineMap> OutLineMapMsg;
        public List<BOutlineFightSaveData> OutLineFigitMsg;     //外传战斗情况数据

        public List<UnlimitedRewardData> UnlimitedReward;         //无限土层奖励数据

        public PlayerInfo() 
        {
            // Every collection is created empty here, so a PlayerInfo made by Clear or by this
            // constructor has no null collections. MyCurNeedExp, CurrentRole, CurrentPlane and
            // CurUsedTowerFightCount are not set and stay 0.
            Family = new SFRoleInfo[0];
            Map = new SFMap();
            Statistic = new SFStatistic();
            Coin = 0;
            Diam = 0;
            Fuel = 0;
            Star = 0;
            LowGem = 0;
            MediumGem = 0;
            HighGem = 0;
            SweepBond = 0;
            BackkomPatch = 0;
            GongGongPatch = 0;
            CuracaPatch = 0;
            AlmightinessPatch = 0;
            VipLevel = 0;
            CurVipExp = 0;
            CurrentBuyCoinCount = 0;
            CurrentBuyFuelCount = 0;
            BombSkillVolume = 0;
            LaserSkillVolume = 0;
            ShieldSkillVolume = 0;
            VipGiftData = 0;
            EventDatas = new List<int>();
            EventDatas.Clear();
            DailyList = new List<BTaskData.DailyTask>();
            DailyList.Clear();
            ChestGift = new List<BTaskData.ChestGift>();
            ChestGift.Clear();
            DailyDic = new Dictionary<BTaskData.TaskType, List<BTaskData.DailyTask>>();
            DailyDic.Clear(); 
            AchevenmentDic = new List<BTaskData.AchievementTask>();
            AchevenmentDic.Clear();
            Bag = new List<BItemSavingData>();
            Bag.Clear();
            Equipment = new List<int>();
            Equipment.Clear();
            OutLineMapMsg = new List<BUnlockOutlineMap>();
            OutLineMapMsg.Clear();
            OutLineFigitMsg = new List<BOutlineFightSaveData>();
            OutLineFigitMsg.Clear();
            UnlimitedReward = new List<UnlimitedRewardData>();
            UnlimitedReward.Clear();
        }   

        public static PlayerInfo FromStr(string s)
        {
            // Malformed JSON makes JsonFx fail here, and Start does not catch the error.
            return JsonReader.Deserialize<PlayerInfo>(s);
        }

        public override string ToString()
        {
            // The whole tree, Family, Map and Statistic included, is written as one JSON string.
            // This is the text Save stores and FromStr reads back.
            return JsonWriter.Serialize(this);
        }
    }

    protected virtual void Start()
    {
        string s = string.Empty;
        // In debug builds, every PlayerPrefs key is deleted, not only Key, so each run starts from
        // DefaultSaving.
        if (BBase.DEBUG)
        {
            PlayerPrefs.DeleteAll();
        }

        s = Read();
        if (string.IsNullOrEmpty(s))
        {
            s = DefaultSaving;
        }
        Saving = PlayerInfo.FromStr(s);
    }

    /// <summary>
    /// The base returns an empty string, so the base class alone always loads DefaultSaving.
    /// </summary>
    protected virtual string Read()
    {
        return string.Empty;
    }

    public void Clear()
    {
        // This replaces progress in memory only. The stored copy stays until the next Save
        // overwrites it.
        Saving = new PlayerInfo();
    }

    public virtual string Save()
    {
        return string.Empty;
    }
} 

public class BSaving_Local : BSaving
{
    protected override string Read()
    {
        return PlayerPrefs.GetString(Key);
    }

    /// <summary>
    /// Serializes Saving, stores it under Key, flushes PlayerPrefs to disk at once and returns the
    /// same JSON.
    /// </summary>
    public override string Save() 
    {
        string str = Saving.ToString();
        PlayerPrefs.SetString(Key,str);
        PlayerPrefs.Save();
        return str;
    }
}
