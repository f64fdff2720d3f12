/*
 * Builds and maintains the player's daily-task and achievement-task lists from two config assets.
 * Lookup dictionaries keyed by the task type's enum name plus the ID are built lazily from the
 * configs, and achievements are also grouped by type in config order. The list methods take
 * caller-owned collections by ref: when these are empty, or for daily tasks when a refresh is due,
 * they are rebuilt from config with zero progress. Otherwise, entries for config items added since
 * the last run are appended, detected by comparing against counts stored in PlayerPrefs, and
 * unfinished tasks whose progress reached the config condition are clamped and marked active.
 * AchievementTaskList also moves finished tasks on to the next achievement in their chain.
 */
using UnityEngine;
using System.Collections.Generic;

public class BTaskCenter : MonoBehaviour 
{
    /// <summary>
    /// Source of achievement definitions, read by index and Count; every lookup structure here is
    /// derived from it.
    /// </summary>
    public BCAchievementConfig AchievementConfig;
    public BCDailyConfig
        DailyConfig;

    /// <summary>
    /// Template chests; each rebuild of the daily lists copies them into the caller's chest list.
    /// </summary>
    public List<BTaskData.ChestGift> ChestGifts;

    /// <summary>
    /// Built on the first lookup and rebuilt whenever it is empty, so an empty config rebuilds it
    /// on every call.
    /// </summary>
    private Dictionary<string, IFDaily> DailyTaskDic;

    private Dictionary<string, IFAchievement> AchievementTaskDic;
    /// <summary>
    /// Achievements grouped by type in config order; the first entry of each group is where
    /// AchievementTaskList starts that type.
    /// </summary>
    private Dictionary<BTaskData.TaskType, List<IFAchievement>> AchivenmentTypeDic;
    /// <summary>
    /// Config sizes seen on the previous run, kept in PlayerPrefs; a mismatch with the current
    /// config is what triggers appending new tasks to existing lists.
    /// </summary>
    private int SavingDailyCount = 0;
    private int SavingAchievementCount = 0;

    public void Awake()
    {
        ReadTaskCount();
    }

    /// <summary>
    /// If either key is missing, both are written from the in-memory values (0 on a first run), so
    /// the first comparison sees a difference and appends any new entries.
    /// </summary>
    public void ReadTaskCount()
    {
        if (!PlayerPrefs.HasKey("DailyCount") || 
            !PlayerPrefs.HasKey("AchievementCount"))
        {
            SaveTaskCount();
        }
        else
        {
            SavingDailyCount = PlayerPrefs.GetInt("DailyCount", SavingDailyCount); 
            SavingAchievementCount = PlayerPrefs.GetInt("AchievementCount", SavingAchievementCount); 
        }
    }

    /// <summary>
    /// No PlayerPrefs.Save call here, so the values reach storage whenever PlayerPrefs is next
    /// saved.
    /// </summary>
    public void SaveTaskCount()
    {
        PlayerPrefs.SetInt("DailyCount", SavingDailyCount);
        PlayerPrefs.SetInt("AchievementCount", SavingAchievementCount);
    }

    public IFDaily GetDailyData(string _Key)
    {
        if (DailyTaskDic == null || DailyTaskDic.Count == 0)
        {
            DailyTaskDic = new Dictionary<string, IFDaily>();

            for (int i = 0; i < DailyConfig.Count; ++i)
            {
                IFDaily Daily = DailyConfig[i];
                if (Daily != null)
                {
                    BTaskData.TaskType Type          = (BTaskData.TaskType)Daily.Type;
                    // The key is the enum member's name followed by the ID; when two config
                    // entries share a type and ID, only the first is kept.
                    string Key                       = Type.ToString() + Daily.ID;
                    if (!DailyTaskDic.ContainsKey(Key))
                    {
                        DailyTaskDic.Add(Key, Daily);
                    }//if
                }//if
            }//for
        }//if

        if(DailyTaskDic.ContainsKey(_Key))
            return DailyTaskDic[_Key];

        return null;
    }

    private int m_DailyGradeMax = -1;
    public int DailyGradeMax
    {
        get
        {
            // Called with an empty key only to make sure the dictionary is built before its values
            // are summed.
            GetDailyData(string.Empty);
            // Computed once and cached, for example grades 10, 20 and 30 giving 60; later config
            // changes do not update the total.
            if (m_DailyGradeMax < 0)
            {
                m_DailyGradeMax = 0;
                foreach (IFDaily Daily in DailyTaskDic.Values)
                {
                    m_DailyGradeMax += Daily.Grade;
                }
            }
            return m_DailyGradeMax;
        }
    }

    public IFAchievement GetAchevenment(string _Key)
    {
        if (AchievementTaskDic == null || AchievementTaskDic.Count == 0)
        {
            AchievementTaskDic = new Dictionary<string, IFAchievement>();

            for (int i = 0; i < AchievementConfig.Count; ++i)
            {
                IFAchievement Achievement = AchievementConfig[i];
                if (Achievement != null)
                {
                    BTaskData.TaskType Type          = (BTaskData.TaskType)Achievement.Type;
                    string Key                       = Type.ToString() + Achievement.ID;

                    if (!AchievementTaskDic.ContainsKey(Key))
                    {
                        AchievementTaskDic.Add(Key, Achievement);
                    }//if
                }//if
            }//for

        }//if

        // A missing key is logged as an error and returns null, so callers must check the result.
        if (!AchievementTaskDic.ContainsKey(_Key))
        {
            Debug.LogError(_Key);
            return null;
        }//if

        return AchievementTaskDic[_Key];
    }
    
    /// <summary>
    /// Built only once while the dictionary is empty; a config of A (type 1), B (type 2), C (type
    /// 1) groups as type 1: [A, C] and type 2: [B].
    /// </summary>
    public void InitAchievementSequence()
    {
        if (AchivenmentTypeDic == null)
        {
            AchivenmentTypeDic = new Dictionary<BTaskData.TaskType, List<IFAchievement>>();
        }

        if (AchivenmentTypeDic.Count <= 0)
        {
            for (int i = 0; i < AchievementConfig.Count; ++i)
            {
                IFAchievement Achievement = AchievementConfig[i];

                if (Achievement != null)
                {
                    BTaskData.TaskType Type          = (BTaskData.TaskType)Achievement.Type;
                    if (!AchivenmentTypeDic.ContainsKey(Type))
                    {
                        List<IFAchievement> Achievements = new List<IFAchievement>();
                        Achievements.Add(Achievement);
                        AchivenmentTypeDic.Add(Type, Achievements);
                    }
                    else
                    {
                        AchivenmentTypeDic[Type].Add(Achievement);
                    }//if
                }//if
            }//for
        }//if
    }
    
    public void DailyTaskList(ref List<BTaskData.DailyTask> _CurTaskList, ref List<BTaskData.ChestGift> _CurChests)
    {
        bool Refresh = false;
        // When BBase.DEBUG is set, the refresh uses BBase's per-minute test; otherwise it uses the
        // day check stored under "DailyTask".
        if (BBase.DEBUG)
        {
            Refresh = BBase.RefreshByMinuteTest();
        }
        else
        {
            Refresh = BBase.RefeshIsOKByDay("DailyTask");
        }

        if (_CurTaskList == null || _CurTaskList.Count == 0 || Refresh == true)
        {
            // An existing list is cleared rather than replaced, so the caller's references stay
            // valid.
            if (_CurTaskList == null)
            {
                
                _CurTaskList = new List<BTaskData.DailyTask>();
            }
            else
            {
                _CurTaskList.Clear();
            }

            if (_CurChests == null)
            {
                _CurChests = new List<BTaskData.ChestGift>();
            }
            else
            {
                _CurChests.Clear();
            }

            //初始化宝箱
            if (_CurChests.Count == 0|| Refresh == true)
            {
                foreach (BTaskData.ChestGift Gift in ChestGifts)
                {
                    // Each chest is copied field by field, so later changes to the caller's chests
                    // do not touch the ChestGifts templates.
                    BTaskData.ChestGift chestGift                        = new BTaskData.ChestGift();
                    chestGift.ActiveChestGiftCount                       = Gift.ActiveChestGiftCount;
                    chestGift.CurState                                   = Gift.CurState;
                    chestGift.GiftID                                     = Gift.GiftID;
                    _CurChests.Add(chestGift);
                }
            }//if init _CurChests

            // One sleeping task with zero progress per config entry, in config order, without the
            // duplicate filtering GetDailyData applies.
            for (int i = 0; i < DailyConfig.Count; ++i)
            {
                IFDaily Daily                                        = DailyConfig[i];
                BTaskData.DailyTask Task                             = new BTaskData.DailyTask();
                Task.CurConditionVaule                               = 0;
                Task.Grade                                           = Daily.Grade;
                Task.CurGiftState                                    = BTaskData.GiftState.gsSleep;

                Task.CurCollectType                                  = (BTaskData.CollectionType)Daily.CollectionType;
                Task.ID                                              = Daily.ID;
                Task.Type                                            = (BTaskData.TaskType)Daily.Type;
                Task.Name                                            = Daily.Name;

                _CurTaskList.Add(Task);
            }//for
        }//if init _CurTaskList 
        else if (_CurTaskList != null || _CurTaskList.Count > 0)
        {
            ReadTaskCount();
            // Runs only when the config size differs from the saved count; tasks are matched by ID
            // alone, and tasks whose config entry was removed stay in the list.
            if (DailyConfig.Count != SavingDailyCount)
            {
                for (int i = 0; i < DailyConfig.Count; ++i)
                {
                    bool isExit = false;
                    for (int j = 0; j < _CurTaskList.Count; ++j)
                    {
                        if (_CurTaskList[j].ID == DailyConfig[i].ID)
                        {
                            isExit = true;
                            break;
                        }//if

                    }//for

                    if (!isExit)
                    {
                        IFDaily Daily = DailyConfig[i];
                        BTaskData.DailyTask Task = new BTaskData.DailyTask();
                        Task.CurConditionVaule = 0;
                        Task.Grade = Daily.Grade;
                        Task.CurGiftState = BTaskData.GiftState.gsSleep;

                        Task.CurCollectType = (BTaskData.CollectionType)Daily.CollectionType;
                        Task.ID = Daily.ID;
                        Task.Type = (BTaskData.TaskType)Daily.Type;
                        Task.Name = Daily.Name;

                        _CurTaskList.Add(Task);
                    }//if
                }//for

                // Saving the new size means the next call skips this merge until the config
                // changes again.
                SavingDailyCount = DailyConfig.Count;
                SaveTaskCount();
            }//if

            // A task whose progress reached the condition is clamped to it and made active, for
            // example condition 5 with progress 7 becoming 5 and active; finished tasks are left
            // as they are.
            foreach (BTaskData.DailyTask Task in _CurTaskList)
            {
                if (Task.CurGiftState == BTaskData.GiftState.gsFinished)
                {
                    continue;
                }//if
                IFDaily Daily = GetDailyData(Task.Key);

                if (Daily != null && Task.CurConditionVaule >= Daily.ConditionValue)
                {
                    Task.CurConditionVaule = Daily.ConditionValue;
                    Task.CurGiftState = BTaskData.GiftState.gsActive;
                }//if
            }//foreach
        }//if
    }
    
    public void AchievementTaskList(ref List<BTaskData.AchievementTask> _CurTaskList)
    {
        //fill achievement
        InitAchievementSequence();
        // A fresh list gets one task per type from that type's first achievement and returns
        // early, so no progress check runs on this call.
        if (_CurTaskList == null || _CurTaskList.Count == 0)
        {    
            if (_CurTaskList == null)
            {
                _CurTaskList = new List<BTaskData.AchievementTask>();
            }
            
            foreach (List<IFAchievement> Achievements in AchivenmentTypeDic.Values)
            {
                if (Achievements != null && Achievements.Count > 0)
                {   
                    IFAchievement Achievement                                        = Achievements[0];
                    BTaskData.AchievementTask Task                                   = new BTaskData.AchievementTask();

                    Task.CurCollectType                                              = (BTaskData.CollectionType)Achievement.CollectionType;
                    Task.CurConditionVaule                                           = 0;
                    Task.CurGiftState                                                = BTaskData.GiftState.gsSleep;
                    Task.ID                                                          = Achievement.ID;
                    Task.NextID                                                      = Achievement.Next;
                    Task.Type                                                        = (BTaskData.TaskType)Achievement.Type;
                    Task.Name                                                        = Achievement.Name;

                    _CurTaskList.Add(Task);
                }//if
            }//foreach

            return;
        }//if

        ReadTaskCount();
        // Compares the number of types rather than the number of achievements, and tasks are
        // matched by Type, so only newly added types get a task.
        if (AchivenmentTypeDic.Count != SavingAchievementCount)
        {
            foreach (List<IFAchievement> Achievements in AchivenmentTypeDic.Values)
            {
                bool isExit = false;
                for (int i = 0; i < _CurTaskList.Count; ++i)
                {
                    if ((int)_CurTaskList[i].Type 
                        == Achievements[0].Type)
                    {
                        isExit = true;
                        break;
                    }//if
                }//for

                if (!isExit)
                {
                    IFAchievement Achievement = Achievements[0];
                    BTaskData.AchievementTask Task = new BTaskData.AchievementTask();

                    Task.CurCollectType = (BTaskData.CollectionType)Achievement.CollectionType;
                    Task.CurConditionVaule = 0;
                    Task.CurGiftState = BTaskData.GiftState.gsSleep;
                    Task.ID = Achievement.ID;
                    Task.NextID = Achievement.Next;
                    Task.Type = (BTaskData.TaskType)Achievement.Type;
                    Task.Name = Achievement.Name;

                    _CurTaskList.Add(Task);
                }//if
            }//foreach

            SavingAchievementCount = AchivenmentTypeDic.Count;
            SaveTaskCount();
        }//if

        for (int i = 0; i < _CurTaskList.Count; ++i)
        {
            if (_CurTaskList[i].CurGiftState == BTaskData.GiftState.gsFinished)
            {
                // A NextID of -1 ends the chain, and the task stays finished.
                if (_CurTaskList[i].NextID == -1) 
                    continue;

                // The finished task is replaced in place by the next achievement with zero
                // progress; the continue skips the progress check for the new stage until the next
                // call.
                IFAchievement Achievement                                        = GetAchevenment(_CurTaskList[i].NextKey);
                if (Achievement == null)
                    continue;
                _CurTaskList[i].CurCollectType                                   = (BTaskData.CollectionType)Achievement.CollectionType;
                _CurTaskList[i].CurConditionVaule                                = 0;
                _CurTaskList[i].CurGiftState                                     = BTaskData.GiftState.gsSleep;
                _CurTaskList[i].ID                                               = Achievement.ID;
                _CurTaskList[i].NextID                                           = Achievement.Next;
                _CurTaskList[i].Name                                             = Achievement.Name;
                _CurTaskList[i].Type                                             = (BTaskData.TaskType)Achievement.Type;
                continue;
            }//if
            IFAchievement CurAchievement                                         = GetAchevenment(_CurTaskList[i].Key);

            // Unfinished tasks whose progress reached the condition are clamped and marked active.
            if (CurAchievement != null && _CurTaskList[i].CurConditionVaule >= CurAchievement.ConditionValue)
            {
                _CurTaskList[i].CurConditionVaule                                = CurAchievement.ConditionValue;
                _CurTaskList[i].CurGiftState                                     = BTaskData.GiftState.gsActive;
            }//if
        }//for
    }
    
    /// <summary>
    /// Unlike AchievementTaskList, which keeps one current stage, this fills each type with a task
    /// for every achievement of that type, in config order.
    /// </summary>
    public void AchievementTasDic(ref Dictionary<BTaskData.TaskType, List<BTaskData.AchievementTask>> _CurAchevementDic)
    {
        //fill achievement
        InitAchievementSequence();

        if (_CurAchevementDic == null||_CurAchevementDic.Count == 0)
        {
            if (_CurAchevementDic == null)
            {
                _CurAchevementDic = new Dictionary<BTaskData.TaskType, List<BTaskData.AchievementTask>>();
            }
            if (AchivenmentTypeDic != null)
            {
                foreach (KeyValuePair<BTaskData.TaskType, List<IFAchievement>> Pair in AchivenmentTypeDic)
                {
                    if (Pair.Value != null)
                    {
                        List<BTaskData.AchievementTask> Tasks = new List<BTaskData.AchievementTask>();
                        foreach (IFAchievement Achievement in Pair.Value)
                        {
                            if (Achievement != null)
                            {
                                IFAchievement Achievement2                               = Achievement;
                                BTaskData.AchievementTask Task                           = new BTaskData.AchievementTask();

                                Task.CurCollectType                                      = (BTaskData.CollectionType)Achievement2.CollectionType;
                                Task.CurConditionVaule                                   = 0;
                                Task.CurGiftState                                        = BTaskData.GiftState.gsSleep;
                                Task.ID                                                  = Achievement2.ID;
                                Task.NextID                                              = Achievement2.Next;
                                Task.Type                                                = (BTaskData.TaskType)Achievement2.Type;
                                Task.Name                                                = Achievement2.Name;
                                Tasks.Add(Task);
                            }
                        }

                        if (!_CurAchevementDic.ContainsKey(Pair.Key))
                        {
                            _CurAchevementDic.Add(Pair.Key, Tasks);
                        }
                    }
                }//foreach
            }
        }
        else
        {
            ReadTaskCount();
            // Only types missing from the caller's dictionary get tasks, so achievements added to
            // a type that already exists are not appended.
            if (AchivenmentTypeDic.Count != SavingAchievementCount)
            {
                foreach (BTaskData.TaskType Key in AchivenmentTypeDic.Keys)
                {
                    if (!_CurAchevementDic.ContainsKey(Key))
                    {
                        List<BTaskData.AchievementTask> Tasks = new List<BTaskData.AchievementTask>();
                        foreach (IFAchievement Achievement in AchivenmentTypeDic[Key])
                        {
                            if (Achievement != null)
                            {
                                IFAchievement Achievement2                               = Achievement;
                                BTaskData.AchievementTask Task                           = new BTaskData.AchievementTask();

                                Task.CurCollectType                                      = (BTaskData.CollectionType)Achievement2.CollectionType;
                                Task.CurConditionVaule                                   = 0;
                                Task.CurGiftState                                        = BTaskData.GiftState.gsSleep;
                                Task.ID                                                  = Achievement2.ID;
                                Task.NextID                                              = Achievement2.Next;
                                Task.Type                                                = (BTaskData.TaskType)Achievement2.Type;
                                Task.Name                                                = Achievement2.Name;
                                Tasks.Add(Task);
                            }
                        }
                        _CurAchevementDic.Add(Key, Tasks);
                    }
                }//foreach
            }

            foreach (KeyValuePair<BTaskData.TaskType, List<BTaskData.AchievementTask>> Pair in _CurAchevementDic)
            {
                if (Pair.Value != null)
                {
                    foreach (BTaskData.AchievementTask Task in Pair.Value)
                    {
                        // Only sleeping tasks can be promoted, so active and finished tasks keep
                        // their state and progress.
                        if (Task.CurGiftState == BTaskData.GiftState.gsFinished || Task.CurGiftState == BTaskData.GiftState.gsActive)
                        {
                            continue;
                        }

                        IFAchievement Achievement                                        = GetAchevenment(Task.Key);

                        if (Achievement != null && Task.CurConditionVaule >= Achievement.ConditionValue)
                        {
                            Task.CurConditionVaule                                   = Achievement.ConditionValue;
                            Task.CurGiftState                                        = BTaskData.GiftState.gsActive;
                        }
                    }
                }
            }//for
        }
    }
}
