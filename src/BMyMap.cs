/*
 * Keeps a player's map progress: normal-level and star-level records, chapter records, per-level
 * play counts, endless-mode floor values, bonus-level progress and three rotation angles.
 * FromSaving rebuilds this state from a BSaving.SFMap by creating a child GameObject with a
 * BMyLevelInfo component for each level record, and AsSaving packs the state back into a new
 * SFMap. CompleteMyLevel takes a level result, sends a LevelProgress request through ICWebCenter
 * and grants drops. For a level that is already finished it calls UpdateMyLevelInfo; otherwise it
 * calls AddNewMyLevel, which marks the level finished, updates it and opens the next record. The
 * ID ranges that BBase.MAP defines decide which dictionary an ID belongs to, and daily refresh
 * checks zero the bonus values and custom play counts.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class BMyMap : MonoBehaviour
{
    /// <summary>
    /// Normal-level records keyed by level ID, for IDs strictly between 0 and
    /// OutlineFightStartNumber; each value is a component on its own child object.
    /// </summary>
    public Dictionary<int, BMyLevelInfo> MyLevels = new Dictionary<int, BMyLevelInfo>();
    /// <summary>
    /// Star-level records, for IDs strictly between StarLevelStartNumber and BonusLevelStartNumber.
    /// </summary>
    public Dictionary<int, BMyLevelInfo> MyStarLevels = new Dictionary<int, BMyLevelInfo>();
    /// <summary>
    /// Chapter records keyed by chapter ID; entries come from the save or are added in
    /// UpdateMyLevelInfo once the star total reaches a chapter's unlockstar.
    /// </summary>
    public Dictionary<int, BMyChapterInfo> MyChapters = new Dictionary<int, BMyChapterInfo>();

    /// <summary>
    /// Play count per level ID, covering both normal and star levels; CurrentCount is zeroed
    /// whenever a refresh check passes.
    /// </summary>
    public Dictionary<int, CustomLevelPlayCountInfo> LevelPlayCountDic = new Dictionary<int, CustomLevelPlayCountInfo>();
    /// <summary>
    /// -1 means endless mode was never played: FromSaving sets -1 when FirstPlayUnlimitLevel is
    /// false, and otherwise at least 1.
    /// </summary>
    public int mHighestUnlimitFloor = -1;

    public int RestartUnlimitFloor = 0;
    public bool FirstPlayUnlimitLevel = false;
    public int LastLevel = 0;
    /// <summary>
    /// Both values default to 1, and FromSaving turns a saved 0 into 1.
    /// </summary>
    public int NewUnlimitLevel = 1;
    public int NowUnlimitLevel = 1;

    /// <summary>
    /// Only ever raised, through SetMoverLevel.
    /// </summary>
    public int MoverLevel = 1;
    //--------------------------------------------//
    //------------------  Calc ------------------//
    //--------------------------------------------//
    public int LevelStarSum
    {
        get
        {
            // Recomputed on every get from MyLevels only, so stars on star-level records are not
            // counted and null entries are skipped; records with 3, 2 and 0 stars give 5.
            int starSum = 0;
            if (MyLevels != null)
            {
                foreach (KeyValuePair<int, BMyLevelInfo> pair in MyLevels)
                {
                    if (pair.Value == null)
                    {
                        continue;
                    }
                    starSum += pair.Value.Star;
                }
            }
            return starSum;
        }
    }

    public int HighestLevel
    {
        get
        {
            // Enumerable.Max throws InvalidOperationException when MyLevels has no keys, so at
            // least one level record must exist.
            return MyLevels.Keys.Max();
        }
    }

    public int HighestUnlimitFloor
    {
        get { return mHighestUnlimitFloor; }
        set { mHighestUnlimitFloor = value; }
    }

    public float MapRota = 0;
    public float MountRota = 0;
    public float SkyRota = 0;
    //--------------------------------------------//
    //------------------ Saving ------------------//
    //--------------------------------------------//
    public void FromSaving(BSaving.SFMap _Saving)
    {
        // The dictionaries are not cleared first and are filled with Add, so this expects empty
        // dictionaries; loading the same IDs twice throws ArgumentException.
        LastLevel = _Saving.LastLevel;
        MoverLevel = _Saving.MoverLevel;
        FirstPlayUnlimitLevel = _Saving.FirstPlayUnlimitLevel;
        // Endless-mode values are read only after the player has played that mode, and each saved
        // 0 among the four is raised to 1.
        if (FirstPlayUnlimitLevel)
        {
            NewUnlimitLevel = _Saving.NewUnlimitLevel;
            if (NewUnlimitLevel == 0)
            {
                NewUnlimitLevel = 1;
            }
            HighestUnlimitFloor = _Saving.HighestUnlimitFloor;
            if (HighestUnlimitFloor == 0)
            {
                HighestUnlimitFloor = 1;
            }
            RestartUnlimitFloor = _Saving.RestartUnlimitFloor;
            if (RestartUnlimitFloor == 0)
            {
                RestartUnlimitFloor = 1;
            }
            NowUnlimitLevel = _Saving.NowUnlimitLevel;
            if (NowUnlimitLevel == 0)
            {
                NowUnlimitLevel = 1;
            }
        }
        else
        {
            // The other endless fields keep their current values; only the highest floor is marked
            // as unplayed.
            HighestUnlimitFloor = -1;
        }

        // The built-in angle is used only when both the current and the saved value are 0;
        // otherwise the saved value wins, so a current 10 with a saved 0 becomes 0. The same rule
        // holds for all three angles.
        if (MapRota == 0 && _Saving.MapRota == 0)
        {
            MapRota = 344;
        }
        else
        {
            MapRota = _Saving.MapRota;
        }
        if (MountRota == 0 && _Saving.MountRota == 0)
        {
            MountRota = 352;
        }
        else
        {
            MountRota = _Saving.MountRota;
        }
        if (SkyRota == 0 && _Saving.SkyRota == 0)
        {
            SkyRota = 356;
        }
        else
        {
            SkyRota = _Saving.SkyRota;
        }
        // The containers are created once and reused by later calls and by the level-creation code
        // below.
        if (mMyLevelListTf == null)
        {
            GameObject obj = new GameObject("MyLevelList");
            mMyLevelListTf = obj.transform;
            mMyLevelListTf.SetParent(transform);
        }
        if (mMyStarLevelListTf == null)
        {
            GameObject obj = new GameObject("MyStarLevelList");
            mMyStarLevelListTf = obj.transform;
            mMyStarLevelListTf.SetParent(transform);
        }
        // Null arrays are replaced inside _Saving itself with empty ones, so the loops below
        // simply run zero times.
        if (_Saving.Levels == null)
        {
            _Saving.Levels = new BSaving.SFLevelInfo[0];
        }
        if (_Saving.StarLevels == null)
        {
            _Saving.StarLevels = new BSaving.SFLevelInfo[0];
        }

        if (_Saving.Chapters == null)
        {
            _Saving.Chapters = new BSaving.SFChapterInfo[0];
        }

        if (_Saving.CustomPlayeCount == null)
        {
            _Saving.CustomPlayeCount = new CustomLevelPlayCountInfo[0];
        }

        // Each saved record becomes a GameObject named MyLevel_ followed by its ID; an ID that
        // appears twice in the save throws on Add.
        for (int i = 0; i < _Saving.Levels.Length; i++)
        {
            BSaving.SFLevelInfo FLevelInfo = _Saving.Levels[i];
            GameObject obj = new GameObject("MyLevel_" + FLevelInfo.ID);
            if (mMyLevelListTf != null)
            {
                obj.transform.SetParent(mMyLevelListTf);
            }
            else
            {
                obj.transform.SetParent(transform);
            }
            BMyLevelInfo MyLevelInfo = obj.AddComponent<BMyLevelInfo>();
            MyLevelInfo.FromSaving(FLevelInfo);
            MyLevels.Add(FLevelInfo.ID, MyLevelInfo);
        }

        // Same as the normal-level loop, with MyStarLevel_ names, the star container and
        // MyStarLevels.
        for (int j = 0; j < _Saving.StarLevels.Length; j++)
        {
            BSaving.SFLevelInfo FLevelInfo = _Saving.StarLevels[j];
            GameObject obj = new GameObject("MyStarLevel_" + FLevelInfo.ID);
            if (mMyStarLevelListTf != null)
            {
                obj.transform.SetParent(mMyStarLevelListTf);
            }
            else
            {
                obj.transform.SetParent(transform);
            }
            BMyLevelInfo FLevelInfoLevelInfo = obj.AddComponent<BMyLevelInfo>();
            FLevelInfoLevelInfo.FromSaving(FLevelInfo);
            MyStarLevels.Add(FLevelInfo.ID, FLevelInfoLevelInfo);
        }

        // Chapters are plain objects, not components, so no GameObject is created for them.
        for (int i = 0; i < _Saving.Chapters.Length; i++)
        {
            BSaving.SFChapterInfo FSChapterInfo = _Saving.Chapters[i];
            BMyChapterInfo MyChapter = new BMyChapterInfo();
            MyChapter.FromSaving(FSChapterInfo);
            MyChapters.Add(FSChapterInfo.ID, MyChapter);
        }

        // Null entries are skipped. A count is zeroed when its refresh passes: the daily
        // CustomRefresh key outside DEBUG, or the minute test in DEBUG. The first entry for a
        // LevelID is kept and later duplicates are dropped.
        for (int i = 0; i < _Saving.CustomPlayeCount.Length; i++)
        {
            CustomLevelPlayCountInfo bmLevel = _Saving.CustomPlayeCount[i];
            if (bmLevel != null)
            {
                if (!BBase.DEBUG)
                {
                    if (BBase.RefeshIsOKByDay("CustomRefresh"))
                    {
                        bmLevel.CurrentCount = 0;
                    }
                }
                else
                {
                    if (BBase.RefreshByMinuteTest())
                    {
                        bmLevel.CurrentCount = 0;
                    }
                }
                if (LevelPlayCountDic != null && !LevelPlayCountDic.ContainsKey(bmLevel.LevelID))
                {
                    LevelPlayCountDic.Add(bmLevel.LevelID, bmLevel);
                }
            }
        }

        // Adds an empty play-count entry for each level record that has none, and does so only
        // when the level records outnumber the count entries.
        if (MyLevels.Count + MyStarLevels.Count > LevelPlayCountDic.Count)
        {
            foreach (KeyValuePair<int, BMyLevelInfo> pair in MyLevels)
            {
                if (pair.Value != null && !LevelPlayCountDic.ContainsKey(pair.Key))
                {
                    CustomLevelPlayCountInfo playCount = new CustomLevelPlayCountInfo();
                    playCount.LevelID = pair.Key;
                    LevelPlayCountDic.Add(pair.Key, playCount);
                }
            }
            foreach (KeyValuePair<int, BMyLevelInfo> pair in MyStarLevels)
            {
                if (pair.Value != null && !LevelPlayCountDic.ContainsKey(pair.Key))
                {
                    CustomLevelPlayCountInfo playCount = new CustomLevelPlayCountInfo();
                    playCount.LevelID = pair.Key;
                    LevelPlayCountDic.Add(pair.Key, playCount);
                }
            }
        }

        // These assignments go through the properties, which apply the daily BonusLevelRefresh
        // check first.
        BonusLevel = _Saving.BonusLevel;
        BonusExp = _Saving.BonusExp;
    }

    public BSaving.SFMap AsSaving
    {
        get
        {
            // Builds a new SFMap on every get. Level and chapter records are converted through
            // their own AsSaving, while play-count objects are placed into the array as they are.
            BSaving.SFMap FMap = new BSaving.SFMap();
            List<BSaving.SFLevelInfo> Sav_Levels = new List<BSaving.SFLevelInfo>();
            List<BSaving.SFLevelInfo> Sav_StarLevels = new List<BSaving.SFLevelInfo>();
            List<BSaving.SFChapterInfo> Sav_Chapters = new List<BSaving.SFChapterInfo>();
            List<CustomLevelPlayCountInfo> Sav_PlayCounts = new List<CustomLevelPlayCountInfo>();
            foreach (KeyValuePair<int, BMyLevelInfo> pair in MyLevels)
            {
                Sav_Levels.Add(pair.Value.AsSaving);
            }
            foreach (KeyValuePair<int, BMyLevelInfo> pair in MyStarLevels)
            {
                Sav_StarLevels.Add(pair.Value.AsSaving);
            }
            foreach (KeyValuePair<int, BMyChapterInfo> pair in MyChapters)
            {
                Sav_Chapters.Add(pair.Value.AsSaving);
            }
            foreach (var item in LevelPlayCountDic.Values)
            {
                Sav_PlayCounts.Add(item);
            }
            FMap.Levels = Sav_Levels.ToArray();
            FMap.StarLevels = Sav_StarLevels.ToArray();
            FMap.Chapters = Sav_Chapters.ToArray();
            FMap.CustomPlayeCount = Sav_PlayCounts.ToArray();

            FMap.LastLevel = LastLevel;
            FMap.MoverLevel = MoverLevel;
            FMap.FirstPlayUnlimitLevel = FirstPlayUnlimitLevel;
            FMap.HighestUnlimitFloor = HighestUnlimitFloor;
            FMap.RestartUnlimitFloor = RestartUnlimitFloor;
            FMap.NewUnlimitLevel = NewUnlimitLevel;
            FMap.NowUnlimitLevel = NowUnlimitLevel;
            FMap.MapRota = MapRota;
            FMap.MountRota = MountRota;
            FMap.SkyRota = SkyRota;

            // These reads go through the properties, so a refresh that is due zeroes the bonus
            // values before they are written.
            FMap.BonusLevel = BonusLevel;
            FMap.BonusExp = BonusExp;

            return FMap;
        }
    }

    //---------------------------------------------//
    //----------------  General -------------------//
    //---------------------------------------------//
    /// <summary>
    /// Gets my chapter info.
    /// </summary>
    /// <returns>The chapter info.</returns>
    /// <param name="_ID">chapter id.</param>
    public BMyChapterInfo GetMyChapterInfo(int _ID)
    {
        // Returns null for an ID that has no chapter record yet.
        if (MyChapters.ContainsKey(_ID))
        {
            return MyChapters[_ID];
        }
        return null;
    }
    /// <summary>
    /// 取玩家关卡信息
    /// </summary>
    /// <returns>The my level info.</returns>
    /// <param name="_ID">_I.</param>
    public BMyLevelInfo GetMyLevelInfo(int _ID)
    {
        // Routes by ID range. Zero, negative IDs and IDs exactly equal to a range start number
        // fall through every branch and get null.
        if (0 < _ID && _ID < BBase.MAP.OutlineFightStartNumber)
        {
            if (MyLevels.ContainsKey(_ID))
            {
                return MyLevels[_ID];
            }
            else
            {
                return null;
            }
        }
        else if (BBase.MAP.OutlineFightStartNumber < _ID && _ID < BBase.MAP.StarLevelStartNumber)
        {
            // Outline-fight IDs have no stored record.
            return null;
        }
        else if (BBase.MAP.StarLevelStartNumber < _ID && _ID < BBase.MAP.BonusLevelStartNumber)
        {
            if (MyStarLevels.ContainsKey(_ID))
            {
                return MyStarLevels[_ID];
            }
            else
            {
                return null;
            }
        }
        else if (BBase.MAP.BonusLevelStartNumber < _ID)
        {
            // Bonus-level IDs have no stored record either.
            return null;
        }
        return null;
    }

    /// <summary>
    /// Adds the introduce count.
    /// </summary>
    /// <returns><c>true</c>, if introduce count was added, <c>false</c> otherwise.</returns>
    /// <param name="_ID">关卡ID</param>
    public bool AddIntroCount(int _ID)
    {
        bool flag = false;
        // Only normal-level IDs with an existing record get IntroCount incremented; any other ID
        // does nothing.
        if (0 < _ID && _ID < BBase.MAP.OutlineFightStartNumber)
        {
            //取关卡存档信息
            BMyLevelInfo pLevelInfo = GetMyLevelInfo(_ID);
            if (pLevelInfo != null)
            {
                pLevelInfo.IntroCount++;
            }
        }
        return flag;
    }
    /// <summary>
    /// 判断通关状态
    /// </summary>
    /// <returns><c>true</c>, if my level is completed, <c>false</c> otherwise.</returns>
    /// <param name="_ID">关卡ID</param>
    public bool IsCompleteMyLevel(int _ID)
    {
        // True only when a record exists and its state is lsFinish, so unknown IDs report not
        // completed.
        bool flag = false;
        BMyLevelInfo pLevelInfo = GetMyLevelInfo(_ID);
        if (pLevelInfo != null)
        {
            if (pLevelInfo.LevelState == EMyLevelState.lsFinish)
            {
                flag = true;
            }
        }
        return flag;
    }

    public void CompleteMyLevel(int _ID, int _Star, int _HiScore, int _Date, bool _AllKillEnemy, bool _TreasureEnemy, bool _Perfect, int _ScoreRewardReceive)
    {
        // Cleared first, so it stays null unless a drop group is chosen below; the bonus-level
        // path never sets it.
        LevelDropGroup = null;        
        //服务器更新
        ICWebCenter.Request(new ICWebRequester("LevelProgress", null, new string[] { "_progress", _ID.ToString(), "_star", _Star.ToString(), "_score", _HiScore.ToString(), "_killed", _AllKillEnemy.ToString() }));
        // Only normal or star IDs with a record take the record path; every other ID goes to the
        // bonus branch.
        if (IsContainMyLevelInfo(_ID))
        {
            BMLevel LevelInfo = BBase.MAP.GetLevelInfoById(_ID);
            BMyLevelInfo pMyLevelInfo = GetMyLevelInfo(_ID);
            if (pMyLevelInfo != null && LevelInfo != null)
            {
                // A level that is already finished gives the repeat Drop group, while a first
                // clear gives OneDrop. Both are granted with AddReward before the record is
                // changed.
                if (pMyLevelInfo.LevelState == EMyLevelState.lsFinish)
                {
                    LevelDropGroup = BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.Drop];
                    BBase.MY.AddReward(BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.Drop], 2);
                    //出过关则调出过关更新函数
                    UpdateMyLevelInfo(_ID, _Star, _HiScore, _Date, _AllKillEnemy, _TreasureEnemy, _Perfect, _ScoreRewardReceive);
                }
                else
                {
                    LevelDropGroup = BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.OneDrop];
                    BBase.MY.AddReward(BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.OneDrop], 2);
                    //未过关则调新关卡函数
                    AddNewMyLevel(_ID, _Star, _HiScore, _Date, _AllKillEnemy, _TreasureEnemy, _Perfect, _ScoreRewardReceive);
                }
                //在分数奖励可领状态下
                if (pMyLevelInfo.ScoreRewardReceive == BGItemReceiveState.rsActive)
                {
                    BBase.MY.AddReward(BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.ScoreDrop], 2);
                }
                //在成就奖励可领状态下
                if (pMyLevelInfo.AchevenmentRewardReceive == BGItemReceiveState.rsActive)
                {
                    BBase.MY.AddReward(BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.Achievementdrop], 2);
                }
                if (0 < _ID && _ID < BMap.Instance.OutlineFightStartNumber)
                {
                }
            }
        }
        else
        {
            if (BBase.MAP.OutlineFightStartNumber < _ID && _ID < BBase.MAP.StarLevelStartNumber)
            {
            }
            else if (BBase.MAP.BonusLevelStartNumber < _ID && _ID < BBase.MAP.KillingLevelStartNumber)
            {
                // A bonus clear advances BonusLevel. BonusExp is zeroed only while BonusLevel
                // stays below GetBonusLevelCount, so with 5 bonus levels, moving from 4 to 5 keeps
                // the exp.
                BonusLevel++;
                if (BonusLevel < BBase.MAP.GetBonusLevelCount())
                {
                    BonusExp = 0;
                }
                BBase.MY.AddReward(BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.Drop], 2);
            }
        }
    }
    /// <summary>
    /// 确认ID是否存在于当前存储的关卡结束参数内
    /// </summary>
    /// <returns><c>true</c>, if contain my level info was ised, <c>false</c> otherwise.</returns>
    /// <param name="_ID">_I.</param>
    public bool IsContainMyLevelInfo(int _ID)
    {
        // Uses the same ranges as GetMyLevelInfo; outline-fight, bonus and boundary IDs give
        // false.
        if (0 < _ID && _ID < BBase.MAP.OutlineFightStartNumber)
        {
            return MyLevels.ContainsKey(_ID);
        }
        else if (BBase.MAP.OutlineFightStartNumber < _ID && _ID < BBase.MAP.StarLevelStartNumber)
        {
        }
        else if (BBase.MAP.StarLevelStartNumber < _ID && _ID < BBase.MAP.BonusLevelStartNumber)
        {
            return MyStarLevels.ContainsKey(_ID);
        }
        return false;
    }

    private void UpdateMyLevelInfo(int _ID, int _Star, int _HiScore, int _Date, bool _AllKillEnemy, bool _TreasureEnemy, bool _Perfect, int _ScoreRewardReceive)
    {
        // Merges a result into an existing record so that stored values only improve: the high
        // score only rises and the flags are only set to true.
        bool NewHiScore = false;
        int NewStar = 0;
        BMLevel _LevelInfo = BBase.MAP.GetLevelInfoById(_ID);
        BMyLevelInfo pMyLevelInfo = GetMyLevelInfo(_ID);
        if (pMyLevelInfo == null)
        {
            Debug.LogWarning("不存在的LevelInfo");
            return;
        }
        //通关分数高于玩家游戏分数，则置换
        if (pMyLevelInfo.HiScore < _HiScore)
        {
            pMyLevelInfo.HiScore = _HiScore;
            NewHiScore = true;
        }
        // NewStar counts the three flags of this run only, from 0 to 3. Star is raised but never
        // lowered, so a stored 2 stays 2 after a run with only all-kill.
        if (_AllKillEnemy)
        {
            NewStar++;
            pMyLevelInfo.AllKillEnemy = true;
        }
        if (_TreasureEnemy)
        {
            NewStar++;
            pMyLevelInfo.TreasureEnemy = true;
        }
        if (_Perfect)
        {
            NewStar++;
            pMyLevelInfo.Perfect = true;
        }
        if (pMyLevelInfo.Star < NewStar)
        {
            pMyLevelInfo.Star = NewStar;
        }

        // The achievement becomes active only when all three flags happen in one run, and an
        // rsFinish state is never put back to active.
        if (NewStar >= 3 && pMyLevelInfo.AchevenmentRewardReceive != BGItemReceiveState.rsFinish)
        {
            pMyLevelInfo.AchevenmentRewardReceive = BGItemReceiveState.rsActive;
        }
        // _HiScore is compared with the threshold passed in as _ScoreRewardReceive, and an
        // rsFinish state is left unchanged.
        if (_HiScore >=_ScoreRewardReceive && pMyLevelInfo.ScoreRewardReceive != BGItemReceiveState.rsFinish)
        {
            pMyLevelInfo.ScoreRewardReceive = BGItemReceiveState.rsActive;
        }

        // Normal levels add their bonusexp toward the next bonus level, BonusLevel + 1, capped at
        // its unlockexp. With unlockexp 100, BonusExp 90 and bonusexp 20, the value goes to 110
        // and is capped at 100, and later clears add nothing.
        if (0 < _ID && _ID < BBase.MAP.OutlineFightStartNumber)
        {
            BMBonusLevel _BonusLevel = BBase.MAP.GetBonusLevelById(BonusLevel + 1);
            if (_LevelInfo != null && _BonusLevel != null)
            {
                if (_BonusLevel.unlockexp > BonusExp && _LevelInfo.bonusexp > 0)
                {
                    BonusExp += _LevelInfo.bonusexp;
                    if (_BonusLevel.unlockexp < BonusExp)
                    {
                        BonusExp = _BonusLevel.unlockexp;
                    }
                }
            }
        }
        //存储当前所有章节中的参数,当MyChapterInfo为空时，重建
        Dictionary<string, BMChapter> _chapterInfoDic = BBase.MAP.GetChapterInfoDic();
        // The star total is computed once before the loop. Each chapter whose unlockstar is at or
        // below the total gets an empty record if it has none, and existing records are left
        // untouched.
        if (_chapterInfoDic != null)
        {
            int LevelStarSum = this.LevelStarSum;
            foreach (KeyValuePair<string, BMChapter> pair in _chapterInfoDic)
            {
                if (pair.Value == null)
                {
                    continue;
                }
                if (LevelStarSum >= pair.Value.unlockstar
                    && !MyChapters.ContainsKey(pair.Value.id))
                {
                    BMyChapterInfo MyChapter = new BMyChapterInfo();
                    MyChapter.ID = pair.Value.id;
                    MyChapters.Add(MyChapter.ID, MyChapter);
                }
            }
        }
        //重置打关时间
        pMyLevelInfo.Date = _Date;

        //----------------------------------------
        //------------  Next Level Generate ----------
        //----------------------------------------
        //判断新的一关是否在存储的关卡内，如果在就只更新，如果没有就直接创建新的关卡
        //-----  StarLevel -----
        if (BBase.MAP.StarLevelStartNumber < _LevelInfo.unlockLevel)
        {
            if (IsContainMyLevelInfo(_LevelInfo.unlockLevel) == false)
            {
                GameObject obj = new GameObject("MyStarLevel_" + _LevelInfo.unlockLevel);
                if (mMyStarLevelListTf != null)
                {
                    obj.transform.SetParent(mMyStarLevelListTf);
                }
                else
                {
                    obj.transform.SetParent(transform);
                }
                BMyLevelInfo MyLevelInfo = obj.AddComponent<BMyLevelInfo>();
                MyLevelInfo.ID = BBase.MAP.GetLevelInfoById(_ID).unlockLevel;
                MyLevelInfo.LevelState = EMyLevelState.lsNone;
                MyStarLevels.Add(MyLevelInfo.ID, MyLevelInfo);
                if (LevelPlayCountDic != null && !LevelPlayCountDic.ContainsKey(MyLevelInfo.ID))
                {
                    CustomLevelPlayCountInfo playCount = new CustomLevelPlayCountInfo();
                    playCount.LevelID = MyLevelInfo.ID;
                    LevelPlayCountDic.Add(MyLevelInfo.ID, playCount);
                }
            }
        }
    }

    void AddNewMyLevel(int _ID, int _Star, int _HiScore, int _Date, bool _AllKillEnemy, bool _TreasureEnemy, bool _Perfect, int _ScoreRewardReceive)
    {
        // Only normal-level IDs up to the outline-fight start continue. Star levels stop here,
        // once they are marked finished and their result is stored.
        if (_ID > BBase.MAP.OutlineFightStartNumber)
        {
            GetMyLevelInfo(_ID).LevelState = EMyLevelState.lsFinish;
            UpdateMyLevelInfo(_ID, _Star, _HiScore, _Date, _AllKillEnemy, _TreasureEnemy, _Perfect, _ScoreRewardReceive);
            return;
        }
        // Normal path: the record must already exist, which CompleteMyLevel checked before
        // calling.
        BMyLevelInfo myLevelInfo = GetMyLevelInfo(_ID);
        if (myLevelInfo == null)
        {
            Debug.LogWarning("不存在的LevelInfo");
            return;
        }
        // Marked finished before UpdateMyLevelInfo runs, so the record is in its finished state
        // during the merge.
        myLevelInfo.LevelState = EMyLevelState.lsFinish;
        UpdateMyLevelInfo(_ID, _Star, _HiScore, _Date, _AllKillEnemy, _TreasureEnemy, _Perfect, _ScoreRewardReceive);

        // Tracks the cleared level ID as a TalkingData event through the SDK listener.
        Dictionary<string, object> event_params = new Dictionary<string, object>();
        event_params.Add("普通模式：最高关卡", _ID);
        Debug.Log(string.Format("-=<Talkingdata : 普通模式：最高关卡{0}>=-", _ID));
        CSdkDataListener.ScheduleFuncWithType(SdkDataListener.EnDataType.TalkingData).SdkTrackEventWithParameters(event_params, SdkDataListener.EventLabelType.eltLevel, SdkDataListener.EventIDType.eItGame);

        //--------------------------
        //-------- BMLevel ------
        //--------------------------
        BMLevel _Level = BBase.MAP.GetLevelInfoById(_ID + 1);
        if (_Level != null)
        {
            //判断新的一关是否在存储的关卡内，如果在就只更新，如果没有就直接创建新的关卡
            if (IsContainMyLevelInfo(_ID + 1) == false)
            {
                GameObject obj = new GameObject("MyLevel_" + (_ID + 1));
                if (mMyLevelListTf != null)
                {
                    obj.transform.SetParent(mMyLevelListTf);
                }
                else
                {
                    obj.transform.SetParent(transform);
                }
                BMyLevelInfo MyLevelInfo = obj.AddComponent<BMyLevelInfo>();
                MyLevelInfo.ID = _ID + 1;
                MyLevelInfo.LevelState = EMyLevelState.lsNone;
                MyLevels.Add(MyLevelInfo.ID, MyLevelInfo);
                // LastLevel moves to the new level only when the level it currently holds is in
                // the same chapter. With LastLevel 12 in chapter 1, a new level 13 in chapter 1
                // moves it to 13, while 13 in chapter 2 leaves 12.
                BMLevel _LastLevel = BBase.MAP.GetLevelInfoById(LastLevel);
                //如果没有章节信息，或者章节存在不一样（那就之前没有过关，已开启关不用重复记录）
                if (_LastLevel != null)
                {
                    if (_LastLevel.chapter == _Level.chapter)
                    {
                        LastLevel = _ID + 1;
                    }
                }
            }
            // The play-count entry is ensured even when the next level's record already existed.
            if (LevelPlayCountDic != null && !LevelPlayCountDic.ContainsKey(_ID + 1))
            {
                CustomLevelPlayCountInfo playCount = new CustomLevelPlayCountInfo();
                playCount.LevelID = _ID + 1;
                LevelPlayCountDic.Add(_ID + 1, playCount);
            }
        }
    }

    private bool ReachScore(int _Score)
    {
        if (_Score >= int.Parse(BGCenter.LEVEL.Data.scorereward))
        {
            return true;
        }
        return false;
    }

    public int BonusLevel
    {
        // Every get and set first runs the daily BonusLevelRefresh check and zeroes the backing
        // field when it passes; in the setter the new value then replaces that zero.
        get
        {
            if (BBase.RefeshIsOKByDay("BonusLevelRefresh"))
            {
                mBonusLevel = 0;
            }
            return mBonusLevel;
        }
        set
        {
            if (BBase.RefeshIsOKByDay("BonusLevelRefresh"))
            {
                mBonusLevel = 0;
            }
            mBonusLevel = value;
        }
    }
    public float BonusExp
    {
        // Shares the BonusLevelRefresh key with BonusLevel and follows the same zero-then-read or
        // zero-then-write order.
        get
        {
            if (BBase.RefeshIsOKByDay("BonusLevelRefresh"))
            {
                mBonusExp = 0;
            }
            return mBonusExp;
        }
        set
        {
            if (BBase.RefeshIsOKByDay("BonusLevelRefresh"))
            {
                mBonusExp = 0;
            }
            mBonusExp = value;
        }
    }

    /// <summary>
    /// Unknown IDs are ignored, and unlike GetPlayCountInfo no refresh check runs here.
    /// </summary>
    public void PlayCustomLevel(int _ID)
    {
        if (LevelPlayCountDic.ContainsKey(_ID))
        {
            LevelPlayCountDic[_ID].CurrentCount += 1;
        }
    }

    public CustomLevelPlayCountInfo GetPlayCountInfo(int _ID)
    {
        // Before the lookup, the refresh check runs for every entry and zeroes each CurrentCount
        // when it passes; an unknown ID then gets null.
        foreach (CustomLevelPlayCountInfo count in LevelPlayCountDic.Values)
        {
            if (count != null)
            {
                if (!BBase.DEBUG)
                {
                    if (BBase.RefeshIsOKByDay("CustomRefresh"))
                    {
                        count.CurrentCount = 0;
                    }
                }
                else
                {
                    if (BBase.RefreshByMinuteTest())
                    {
                        count.CurrentCount = 0;
                    }
                }
            }
        }
        if (LevelPlayCountDic.ContainsKey(_ID))
        {
            return LevelPlayCountDic[_ID];
        }
        return null;
    }

    public bool RestartUnlimitLevels = false;

    private int mBonusLevel;

    private float mBonusExp;

    /// <summary>
    /// Holds the drop group chosen by the latest CompleteMyLevel and is hidden from the Inspector.
    /// </summary>
    [HideInInspector]
    public BDItemGroup LevelDropGroup;

    /// <summary>
    /// The containers are created in FromSaving; while they are null, new records are parented
    /// directly to this object.
    /// </summary>
    private Transform mMyLevelListTf;

    private Transform mMyStarLevelListTf;

    /// <summary>
    /// Only raises the value and saves through BBase.MY.Save when it changes: with MoverLevel 3, a
    /// call with 2 does nothing, while a call with 5 sets 5 and saves.
    /// </summary>
    public void SetMoverLevel(int _MoverLevel)
    {
        if (MoverLevel >= _MoverLevel)
            return;
        MoverLevel = _MoverLevel;
        BBase.MY.Save();
    }
}
