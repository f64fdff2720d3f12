/*
 * Turns level, chapter, bonus-level and endless-mode tables into playable BGLevel objects and
 * lookups. BMap, BUnlimitMap and BMapKilling each register a static Instance in Awake, and their
 * static CreateCurrent or CREATE helpers pass an id string to a BCInfo table. That table finds the
 * row, builds a GameObject carrying a BGLevel and initialises it with its own resource path and
 * URL. The remaining classes are serializable row types for those tables, plus small UI, test and
 * data-holder types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NL;

/// <summary>
/// Front door for normal levels, chapters and bonus levels; each lookup returns null instead of
/// throwing when its table reference is unassigned.
/// </summary>
public class BMap : MonoBehaviour {

    public BMapChapterInfo ChapterInfo;
    public BMapLevelInfo LevelInfo;
    public BMapBonusLevelInfo BonusLevelInfo;

    /// <summary>
    /// Set in Awake, so it stays null until this component has woken; if several instances exist,
    /// the last one to wake wins.
    /// </summary>
    public static BMap Instance;
    /// <summary>
    /// Level number that CreateCurrent builds; values of zero or below fall back to level "1".
    /// </summary>
    public int CurrentLeve = 1;
        
    public int OutlineFightStartNumber = 10000;//外线
    public int StarLevelStartNumber = 20000;//星级
    public int BonusLevelStartNumber = 30000;//奖励关
    public int KillingLevelStartNumber = 40000;//小兵入侵，进入底下关


    void Awake()
    {
        Instance = this;
    }
    
    /// <summary>
    /// Delegates to BMapLevelInfo.CreateLevel, which returns null for an unknown id without
    /// creating a GameObject.
    /// </summary>
    public BGLevel CreateLevel(string _id)
    {
        if (LevelInfo == null) return null;
        BGLevel level = LevelInfo.CreateLevel(_id);
        if (level == null) return null;
        return level;
    }

    /// <summary>
    /// Converts CurrentLeve to the string key the table uses: 7 becomes "7", while 0 or -3 become
    /// "1".
    /// </summary>
    public static BGLevel CreateCurrent()
    {
        if (Instance == null) return null;
        if (Instance.CurrentLeve <= 0) return Instance.CreateLevel("1");
        return Instance.CreateLevel(Instance.CurrentLeve.ToString());
    }

    /// <summary>
    /// Same clamping as CreateCurrent, but for a caller-supplied id, so CREATE(0) builds level "1".
    /// </summary>
    public static BGLevel CREATE(int _id)
    {
        if (Instance == null) return null;
        if (_id <= 0) return Instance.CreateLevel("1");
        return Instance.CreateLevel(_id.ToString());
    }


	/// <summary>
	/// Looks the row up by its id, converted to a string key.
	/// </summary>
	public BMLevel GetLevelInfoById(int _Id) 
	{
		if (LevelInfo == null) return null;
		return LevelInfo[_Id.ToString()];
	}

	/// <summary>
	/// Uses the table's int indexer with a position, not the id string, so it can return a
	/// different row than GetLevelInfoById for the same number.
	/// </summary>
	public BMLevel GetLevelInfoByIndex(int _Index) 
	{
		if (LevelInfo == null) return null;
		return LevelInfo[_Index];
	}

	public BMChapter GetChapterInfoById(int _Id)
	{
		if (ChapterInfo == null) return null;
		return ChapterInfo[_Id.ToString()];	
	}

    /// <summary>
    /// Hands back the table's own dictionary, not a copy, so edits to it change the loaded data.
    /// </summary>
    public Dictionary<string, BMChapter> GetChapterInfoDic()
    {
        if (ChapterInfo == null) return null;
        return ChapterInfo.GetDic();
    }

	public BMBonusLevel GetBonusLevelById(int _Id)
	{
		if (BonusLevelInfo == null) return null;
		return BonusLevelInfo[_Id.ToString()];	
	}

	/// <summary>
	/// Reports 0 both when the table is missing and when it is empty.
	/// </summary>
	public int GetBonusLevelCount()
	{
		int count = 0;
		if (BonusLevelInfo != null)
		{
			count = BonusLevelInfo.Count;
		}
		return count;
	}
}


/// <summary>
/// One bonus-level row as loaded into BMapBonusLevelInfo.
/// </summary>
[Serializable]
public class BMBonusLevel : IFRoot {
    public int id;
    public string name;
    public string desc;
    public string res;
    public int unlockexp;
    public int mappinglevel;
}

public class BMapBonusLevelInfo : BCInfo<BMBonusLevel>{
    protected override void Start()
    {
        base.Start();
        int count = mList.Count;
    }
}
[Serializable]
public class BMChapter : IFRoot
{
    public int id;
    public string name;
    public string desc;
    public string res;
    public int unlockstar;
}

/// <summary>
/// Chapter table keyed by chapter id string.
/// </summary>
public class BMapChapterInfo : BCInfo<BMChapter>
{
    protected override void Start()
    {
        base.Start();
        int count = mList.Count;
    }

    public Dictionary<string, BMChapter> GetDic()
    {
        return mList;
    }
}

/// <summary>
/// Acts as both the row table and the static entry point for its levels, building them through
/// BGLevel.UnlimitInit with BULevel rows.
/// </summary>
public class BMapKilling : BCInfo<BULevel>
{
    public static BMapKilling Instance;
    public int CurrentLeve = 1;
    public string Path_LeveInfo = "_infos\\KillingLevels";
    public string URL_LevelInfo = "http://asset.obrarix.com/dmx/level_kl";

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Returns null for an unknown id before any GameObject is created; otherwise the new object is
    /// named after the row's name, not its id.
    /// </summary>
    public BGLevel CreateLevel(string _id)
    {
        BULevel lamsiplevelinfo = this[_id];
        if (lamsiplevelinfo == null) return null;
        GameObject go = new GameObject("Level_" + lamsiplevelinfo.name);
        BGLevel level = go.AddComponent<BGLevel>();
        level.UnlimitInit(lamsiplevelinfo,Path_LeveInfo,URL_LevelInfo);
        return level;
    }

    public static BGLevel CreateCurrent()
    {
        if (Instance == null) return null;
        if (Instance.CurrentLeve <= 0) return Instance.CreateLevel("1");
        return Instance.CreateLevel(Instance.CurrentLeve.ToString());
    }

    public static BGLevel CREATE(int _id)
    {
        if (Instance == null) return null;
        if (_id <= 0) return Instance.CreateLevel("1");
        return Instance.CreateLevel(_id.ToString());
    }

    /// <summary>
    /// Returns the smaller of the row count and the key count, for example 10 when there are 12
    /// rows and 10 keys.
    /// </summary>
    public int LevelTotal
    {
        get
        {
            if (mList.Count == mKeyList.Count)
            {
                return mList.Count;
            }else if (mList.Count<mKeyList.Count)
            {
                return mList.Count;
            }
            else
            {
                return mKeyList.Count;
            }
        }

    }
}
[Serializable]
public class BMLevel : IFRoot
{
    public int id;
    public string name;
    public string desc;
    public string path;
    public int chapter;
    public string oncedrop;
    public string stardrop;
    public string drop;
    public string factor;
    public int highlightdrop;
    public string scoredrop;
    public string achievementdrop;
    public string rewardenemy;
    public string scorereward;
    public int unlockLevel;
    public int combatpoint;
    public int bonusexp;
    public string vipmaxcount;

    /// <summary>
    /// Reads vipmaxcount as entries separated by ';'. An entry with key 0 supplies a default, and
    /// an entry whose key equals the VIP level overrides it.
    /// </summary>
    public int GetMaxCountByVipLevel(int _VipLevel)
    {
        int count = 0;
        NLIni ini = new NLIni(vipmaxcount,';');
        var list = ini.AsArray;

        // Entries are checked in order and later matches overwrite earlier ones. With keys 0→3 and
        // 2→5, level 2 gets 5 and level 1 gets 3. If the 0 entry came after the 2 entry, level 2
        // would get 3. With no matching entry the result is 0.
        foreach (var item in list)
        {
            int j = 0;
            int.TryParse(item.Key,out j);
            // Keys that fail to parse leave j at 0, so they also act as the default.
            if(j==0)
            {
                count = item.Value.AsInt;
            }
            if (j == _VipLevel)
            {
                count = item.Value.AsInt;
            }
        }

        return count;
    }
}


public class BMapLevelInfo : BCInfo<BMLevel>
{
    public string Path_LeveInfo = "_infos\\levels";
    public string URL_LevelInfo = "http://asset.obrarix.com/dmx/levels";
    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Normal levels use BGLevel.Init, while the endless and killing tables use UnlimitInit.
    /// </summary>
    public BGLevel CreateLevel(string _id)
    {
        BMLevel lamsiplevelinfo = this[_id];
        if (lamsiplevelinfo == null) return null;
        GameObject go = new GameObject("Level_" + lamsiplevelinfo.name);
        BGLevel level = go.AddComponent<BGLevel>();
        level.Init(lamsiplevelinfo,Path_LeveInfo,URL_LevelInfo);
        return level;
    }
}

/// <summary>
/// Entry point for endless-mode levels and their per-level rewards, mirroring BMap's null and
/// level-clamping rules.
/// </summary>
public class BUnlimitMap : MonoBehaviour
{
    //读取DATA里面的.ni文件的信息
    public BUnlimitMapInfo UnlimitMapInfo;
    public BUnlimitMapRewardInfo UnlimitMapGiftInfo;
    public static BUnlimitMap Instance;
    public int CurrentLeve = 1;

    /// <summary>
    /// Returns -1 when no table is assigned, so callers can tell a missing table from an empty one,
    /// which gives 0.
    /// </summary>
    public int UnlimitLevelTotal
    {
        get
        {
            if (UnlimitMapInfo == null) return -1;
            return UnlimitMapInfo.LevelTotal;
        }
    }

    void Awake()
    {
        Instance = this;
    }

    public BGLevel CreateLevel(string _id)
    {//创建关卡

        if (UnlimitMapInfo == null) return null;
        BGLevel level = UnlimitMapInfo.CreateLevel( _id);
        if (level == null) return null;
        return level;
    }

    public static BGLevel CreateCurrent()
    {
        if (Instance == null) return null;
        if (Instance.CurrentLeve <= 0) return Instance.CreateLevel("1");
        return Instance.CreateLevel(Instance.CurrentLeve.ToString());
    }

    public static BGLevel CREATE(int _id)
    {
        if (Instance == null) return null;
        if (_id <= 0) return Instance.CreateLevel("1");
        return Instance.CreateLevel( _id.ToString());
    }

    /// <summary>
    /// Returns null when the reward table is unassigned; otherwise returns the table's live
    /// dictionary.
    /// </summary>
    public Dictionary<string, BUReward> GetUnlimitedMapRewardDic()
    {
        Dictionary<string, BUReward> dic = null;
        if (UnlimitMapGiftInfo == null) return dic;
        dic = UnlimitMapGiftInfo.GetDic();
        return dic;
    }

    /// <summary>
    /// Looks up the reward by level number as a string key; this is null if the table is missing or
    /// has no such key.
    /// </summary>
    public BUReward GetUnlimitMapReward(int _level)
    {
        BUReward reward = null;
        if (UnlimitMapGiftInfo == null) return reward;
        reward = UnlimitMapGiftInfo[_level.ToString()];
        return reward;
    }
}

[Serializable]
public class BULevel : IFRoot {
    public int id;
    public string name;
    public string desc;
    public string oncedrop;//首次通关掉落
    public string stardrop;//3星通关掉落
    public string drop;//正常通关掉落
    public string factor;
    public string scoredrop;//满分奖励移除
    public string achievementdrop;//成就奖励
    public string rewardenemy;//据说是 波次文件
    public string scorereward;//满分奖励怪物生成规则
    public int highlightdrop;
}

public class BUnlimitMapInfo : BCInfo<BULevel>
{
    public string Path_LeveInfo = "_infos\\Unlimitlevels";
    public string URL_LevelInfo = "http://asset.obrarix.com/dmx/level_ul";


    /// <summary>
    /// Same rule as BMapKilling.LevelTotal: the smaller of the row and key counts.
    /// </summary>
    public int LevelTotal
    {
        get
        {
            if (mList.Count == mKeyList.Count)
            {
                return mList.Count;
            }
            else if (mList.Count < mKeyList.Count)
            {
                return mList.Count;
            }
            else
            {
                return mKeyList.Count;
            }
        }

    }

    protected override void Start()
    {
        base.Start();
    }

    /// <summary>
    /// Fails with null for an unknown id; success produces a new GameObject named "Level_" plus the
    /// row name.
    /// </summary>
    public BGLevel CreateLevel(string _id)
    {
        BULevel lamsiplevelinfo = this[ _id];
        if (lamsiplevelinfo == null) return null;
        GameObject go = new GameObject("Level_" + lamsiplevelinfo.name);
        BGLevel level = go.AddComponent<BGLevel>();
        level.UnlimitInit(lamsiplevelinfo,Path_LeveInfo,URL_LevelInfo);
        return level;
    }
}
[Serializable]
public class BUReward : IFRoot
{
    public int id;
    public int level;
    public string reward;

}

public class BUnlimitMapRewardInfo : BCInfo<BUReward>
{
    protected override void Start()
    {
        base.Start();
    }

    public Dictionary<string, BUReward> GetDic()
    {
        return mList;
    }
}

/// <summary>
/// Waits one second after Start before checking BBase.MY, so the check runs after other components'
/// Start calls.
/// </summary>
public class BGInitData : MonoBehaviour
{
    private void Awake()
    {
        if (BBase.MY == null) return;
    }

    private void Start()
    {
        StartCoroutine(InitData());
    }

    IEnumerator InitData()
    {
        yield return new WaitForSeconds(1);
        if (BBase.MY != null)
        {
		
        }
    }


}

public class BMChangeNowFighter : MonoBehaviour
{
	public int PlaneID ;
	BMyRole Last_role;
    BMyRole now_role;
    public ICSoundEFF Mod_Select;
    public int RoleID = 1;

    void Start()
    {
	}
	public void Click()
	{
	}

	/// <summary>
	/// BBase.MY, its NowMyRole and HeroFighting.instance must already exist. The display fields are
	/// filled first, then UpDateinfoShow is called so the refresh reads the new values.
	/// </summary>
	public void upUIShow()
    {
        now_role = BBase.MY.NowMyRole;
        HeroFighting.instance.HpShow = now_role.NowFighter.Hero.mNowHP;
        HeroFighting.instance.ATTShow = now_role.NowFighter.Hero.NowATT;
        // CRTInfo.point is shown divided by 100, so a point of 1500 shows as 15.
        HeroFighting.instance.PowerShow = now_role.NowFighter.Hero.Owner.CRTInfo.point * 0.01f;
        HeroFighting.instance.HeroNameShow = now_role.NowFighter.Hero.Info.name;
        HeroFighting.instance.UpDateinfoShow();
    }



    void Update()
    {

	}

}

/// <summary>
/// Test hook that reloads its owner from the stored save data.
/// </summary>
public class BMTTTTTT : NFTest<BMy>
{
    protected override void DoTest()
    {
        Owner.FromSaving(BBase.SAVING.Saving);
    }
}

/// <summary>
/// Every release of the configured key, L by default, calls BBase.MY.AddItem(100, 10000, 0).
/// </summary>
public class BMWaiGua : MonoBehaviour {
    public KeyCode Key = KeyCode.L;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
        // GetKeyUp fires once per release, not every frame while the key is held.
        if (Input.GetKeyUp(Key))
        {
            BBase.MY.AddItem(100, 10000, 0);
        }
	}
}

/// <summary>
/// Base for order types; CurType tells which subclass an order is.
/// </summary>
public class BaseOrder
{
    public OrderType CurType;
}

public class ExchangeOrder : BaseOrder        //兑换
{
    public int MaxTime;             //最大可兑换时间
    public int CurTime;             //当前可兑换时间
    public int NeedDiamond;         //需要花费的钻石
    public int ExChangeCount;       //可兑换的数量
}

/// <summary>
/// Serializable record pairing an endless-mode floor with its reward state.
/// </summary>
[Serializable]
public class UnlimitedRewardData
{
    public int Floor;
    public UnlimitedRewardState State;
}

/// <summary>
/// Serializable record pairing a VIP level with the state of its gift.
/// </summary>
[Serializable]
public class VipGiftData
{
    public int VipLevel;
    public VipGiftState State;
}

/// <summary>
/// Plain holder for the remaining counts of the bomb, laser and shield skills.
/// </summary>
public class SkillRemainRecord
{
    public int BombSkillCount;
    public int LaserSkillCount;
    public int ShieldSkillCount;
}
