/*
 * Tracks the player's idle-fight maps: which maps and levels are unlocked, which are waiting to be
 * unlocked by a challenge fight, and up to two idle fights running at once. InitData stores the
 * owning BMy and the saved lists, then CheckOutNeedUnLockMaps rebuilds CurNeedToUnlockMaps from
 * the unlock table in BBase.OutLineFightManager. An unlock challenge starts in
 * UnLockFightMapByFighting, which records CurFightMap and loads the hang-up scene. It ends in
 * FinshedUnlcokFighting, which raises or appends the map in CanBeUsedMaps, reports analytics,
 * recomputes pending unlocks and saves. Idle fights start in GoOutlineFighting, which charges item
 * 102 and schedules a notification, and are ended early by FinishFighting or claimed by
 * Collection.
 */
using UnityEngine;
using System.Collections.Generic;

public class BMyOutlineFightCtrl : MonoBehaviour
{
    /// <summary>
    /// Limit on entries in CurFightData; once the list holds this many, GoOutlineFighting answers
    /// state 1.
    /// </summary>
    public const int CanFightIngMaxCount = 2;

    // 关联的我
    BMy m_MyManager = null;

    //当前挂机地图
    public List<BOutlineFightSaveData> CurFightData = null;

    // 可以被挂机的地图
    public List<BUnlockOutlineMap> CanBeUsedMaps = null;

    //其他领地解锁情况
    public OutlineFightMapUnlockState ChallengeUnlockState;

    // 是否挑战了此地图
    public bool ChallengeFail = false;
    public bool ChallengeSuccess = false;
    public bool NewModuleUnlcokFlag;

    // 当前需要解锁的地图
    public List<BUnlockOutlineMap> CurNeedToUnlockMaps = null;

    // 记录当前挑战地图
    BUnlockOutlineMap CurFightMap = null;

    /// <summary>
    /// Call this before any other member, since the methods dereference the lists and most use
    /// m_MyManager. The lists are stored by reference, so later additions and removals change the
    /// caller's lists too. Pending unlocks are only computed when the module counts as unlocked.
    /// </summary>
    public void InitData(BMy _My, List<BUnlockOutlineMap> _OutLineMaps, List<BOutlineFightSaveData> _CurFinghtData)
    {
        m_MyManager = _My;
        CurFightData = _CurFinghtData;
        CanBeUsedMaps = _OutLineMaps;

        if (CheckOutLineFightModuleIsUnlock())
        {
            CheckOutNeedUnLockMaps();
        }
    }

    /// <summary>
    /// The module counts as unlocked if any map is already usable, or if the unlock table offers at
    /// least one map for the player's level count. It returns false when the manager is absent and
    /// nothing is usable.
    /// </summary>
    public bool CheckOutLineFightModuleIsUnlock()
    {
        if (CanBeUsedMaps != null && CanBeUsedMaps.Count > 0)
        {
            return true;
        }

        if (BBase.OutLineFightManager != null)
        {
            // MyLevels.Count is passed as the threshold for the finish-custom-level unlock type,
            // so a player with 12 entries is matched against entries reachable at 12.
            List<BUnlockOutlineMap> InitHadUnLockMaps = BBase.OutLineFightManager.getCanBeUnLockMap(
                BOutlineDataInfo.UnLockMapType.umtFinishCustomLevel, m_MyManager.MyMap.MyLevels.Count);
            if (InitHadUnLockMaps != null && InitHadUnLockMaps.Count > 0)
            {
                return true;
            }
        }    

        return false;
    }


    /// <summary>
    /// Rebuilds pending unlocks in three passes: add table entries for maps the player lacks, add
    /// higher levels of owned maps, then drop entries that the owned level already reaches. The
    /// list is kept between calls, so earlier entries remain unless the last pass removes them.
    /// </summary>
    public void CheckOutNeedUnLockMaps()
    {
        if (CurNeedToUnlockMaps == null)
        {
            CurNeedToUnlockMaps = new List<BUnlockOutlineMap>();
        }


        // Every map ID the idle mode offers; only its count is compared with CanBeUsedMaps before
        // the per-ID search.
        List<int> AllCanFightMaps = BBase.OutLineFightManager.m_OutlineDataInfo.FightMaps;
        List<BUnlockOutlineMap> InitHadUnLockMaps = BBase.OutLineFightManager.getCanBeUnLockMap(
            BOutlineDataInfo.UnLockMapType.umtFinishCustomLevel, m_MyManager.MyMap.MyLevels.Count);

        // 解锁新挂机地图
        if (CanBeUsedMaps.Count != AllCanFightMaps.Count)
        {
            // The new-map pass is skipped when the owned count equals the total, for example 5
            // owned out of 5.
            List<int> FindResut = new List<int>();

            // For each map ID missing from CanBeUsedMaps, each unlock-table entry with that ID is
            // added as a copy, unless a pending entry already has the same MapID and MapLevel.
            foreach (int itemID in AllCanFightMaps)
            {
                bool nFlag = false;
                foreach (BUnlockOutlineMap unlockOnject in CanBeUsedMaps)
                {
                    if (itemID == unlockOnject.MapID)
                    {
                        nFlag = true;
                        break;
                    }
                }

                if (! nFlag)
                {
                    if (!nFlag)
                    {
                        foreach (BUnlockOutlineMap FindData in InitHadUnLockMaps)
                        {
                            // Sets nFlag when this table entry's MapID and MapLevel pair is
                            // already pending, which blocks the add below.
                            foreach (BUnlockOutlineMap NowCurNeedToUnlockMaps in CurNeedToUnlockMaps)
                            {
                                if (NowCurNeedToUnlockMaps.MapID == FindData.MapID &&
                                    NowCurNeedToUnlockMaps.MapLevel == FindData.MapLevel)
                                {
                                    nFlag = true;
                                    break;
                                }
                            }

                            if (!nFlag && FindData.MapID == itemID)
                            {
                                BUnlockOutlineMap FinshData = new BUnlockOutlineMap();
                                FinshData.MapID = itemID;
                                FinshData.MapLevel = FindData.MapLevel;
                                CurNeedToUnlockMaps.Add(FinshData);
                            }

                            // Cleared for each table entry so that one duplicate does not block
                            // the entries after it.
                            nFlag = false;
                        }
                    }
                }
            }
        }

        // 解锁旧领地
        foreach (BUnlockOutlineMap UnLockData in CanBeUsedMaps)
        {
            // Old-map pass: an owned map gains every table entry with the same ID and a higher
            // level. For example, owned level 2 with table levels 3 and 4 adds both, skipping
            // pairs that are already pending.
            foreach (BUnlockOutlineMap InitUnLockData in InitHadUnLockMaps)
            {
                if (UnLockData.MapID == InitUnLockData.MapID && 
                    InitUnLockData.MapLevel > UnLockData.MapLevel &&
                    !CurNeedToUnlockMaps.Exists(m => m.MapID == InitUnLockData.MapID && m.MapLevel == InitUnLockData.MapLevel))
                {

                    // Adds the table's own object here, whereas the new-map pass adds a fresh
                    // copy.
                    CurNeedToUnlockMaps.Add(InitUnLockData);
                }
            }
        }

        // 去掉已经解锁的需要解锁的地图
        foreach (BUnlockOutlineMap UnLockData in CanBeUsedMaps)
        {
            // Removes any pending entry whose level the owned map already reaches; owned level 3
            // removes pending levels 2 and 3 and keeps 4. The i-- revisits the same index after
            // RemoveAt shifts later items down.
            for (int i = 0; i < CurNeedToUnlockMaps.Count; i++)
            {
                if (UnLockData.MapID == CurNeedToUnlockMaps[i].MapID &&
                    UnLockData.MapLevel >= CurNeedToUnlockMaps[i].MapLevel)
                {
                    CurNeedToUnlockMaps.RemoveAt(i);
                    i--;
                }
            }
           
        }

    }

    /// <summary>
    /// Passes the entry by ref to the manager's GetLeftTime with the player's VIP level, then
    /// returns the manager's display text for it, so the caller sees any updated fields. If the
    /// manager is absent, a fixed error text is returned instead.
    /// </summary>
    public string GetLeftTimeShower(ref BOutlineFightSaveData _CurOutLineFightData)
    {
        if (BBase.OutLineFightManager != null)
        {
            BBase.OutLineFightManager.GetLeftTime(ref _CurOutLineFightData, m_MyManager.MyVipLevel);
            return BBase.OutLineFightManager.LeftTimeShower(ref _CurOutLineFightData);
        }

        return  "ErroTimeShower";
    }

    /// <summary>
    /// Builds a temporary entry with only MapID and MapLevel set, so the text is not tied to any
    /// entry in CurFightData.
    /// </summary>
    public string GetLeftTimeShower(int _MapID, int _MapLevel)
    {
        BOutlineFightSaveData TmpData = new BOutlineFightSaveData();
        TmpData.MapID = _MapID;
        TmpData.MapLevel = _MapLevel;

        return GetLeftTimeShower(ref TmpData);
    }

    /// <summary>
    /// Starts an unlock challenge for a map level. Whether the level is the next one of an owned
    /// map (owned 2, requested 3) or a direct challenge, CurFightMap gets the same MapID and
    /// MapLevel pair, which FinshedUnlcokFighting reads later.
    /// </summary>
    public void UnLockFightMapByFighting(int _MapID, int _MapLevel)
    {
        bool isFinishedMap = false;
        foreach (BUnlockOutlineMap MapInfoData in CanBeUsedMaps)
        {
            if (MapInfoData.MapID == _MapID &&
                _MapLevel - MapInfoData.MapLevel == 1)
            {
                BUnlockOutlineMap TmpMapInfoData = new BUnlockOutlineMap();
                TmpMapInfoData.MapLevel = _MapLevel;
                TmpMapInfoData.MapID = _MapID;

                // 新领地开启
                isFinishedMap = true;
                CurFightMap = TmpMapInfoData;
                break;
            }
        }

        if (!isFinishedMap)
        {
            // 直接挑战
            BUnlockOutlineMap TmpData = new BUnlockOutlineMap();
            TmpData.MapLevel = _MapLevel;
            TmpData.MapID = _MapID;
            CurFightMap = TmpData;
        }

        // Config key has the form "MapID=MapLevel", so map 4 level 3 gives "4=3"; every lookup in
        // this class builds it the same way.
        string OutLineData = CurFightMap.MapID.ToString() + "=" + CurFightMap.MapLevel.ToString();
        if (BBase.OutLineFightManager != null)
        {
            if (BBase.OutLineFightManager.m_OutlineDataInfo != null)
            {
                BOutlineDataInfo.OutLineFightInfo outlineInfoData =
                    BBase.OutLineFightManager.m_OutlineDataInfo.GetOutlineInfo(OutLineData);

                if (outlineInfoData != null)
                {
                    // The scene only loads when config exists for the key; otherwise CurFightMap
                    // stays set and no fight starts.
                    BMap.Instance.CurrentLeve = outlineInfoData.UnlockFightID;
                    BAScense.Load(BAScense.ScenseType.stHangUpLevel, null);
                }
            }
        }

    }

    /// <summary>
    /// Completes the challenge recorded in CurFightMap and does nothing if none is pending. An
    /// owned entry of that map exactly one level below is raised in place; otherwise a new entry is
    /// appended. Both paths report analytics, then pending unlocks are recomputed and the player is
    /// saved.
    /// </summary>
    public void FinshedUnlcokFighting()
    {
        if (CurFightMap != null)
        {
            foreach (BUnlockOutlineMap MapInfoData in CanBeUsedMaps)
            {
                if (MapInfoData.MapID == CurFightMap.MapID &&
                    CurFightMap.MapLevel - MapInfoData.MapLevel == 1)
                {
                    // The entry is changed in place, so CanBeUsedMaps itself is updated. Clearing
                    // CurFightMap here is what keeps the append branch below from running.
                    MapInfoData.MapID = CurFightMap.MapID;
                    MapInfoData.MapLevel = CurFightMap.MapLevel;
                    CurFightMap = null;

                    Dictionary<string, object> analyticsProperties = new Dictionary<string, object>();
                    // The reported count is MapLevel - 1, so reaching level 3 reports 2.
                    analyticsProperties.Add(string.Format("领地{0}, 升级次数", MapInfoData.MapID), MapInfoData.MapLevel - 1);
                    analyticsProperties.Add(string.Format("领地{0}, 升级时间", MapInfoData.MapID), System.DateTime.Now.ToString());

                    Debug.Log(string.Format("-=<Talkingdata : 领地{0}, 升级次数:{1}>=-", MapInfoData.MapID, MapInfoData.MapLevel - 1));
                    Debug.Log(string.Format("-=<Talkingdata : 领地{0}, 升级时间:{1}>=-", MapInfoData.MapID, System.DateTime.Now.ToString()));
                    // Sends the same values logged above to the analytics SDK listener.
                    CSdkDataListener.ScheduleFuncWithType(SdkDataListener.EnDataType.TalkingData).SdkTrackEventWithParameters(
                        analyticsProperties,
                        SdkDataListener.EventLabelType.eltLevel,
                        SdkDataListener.EventIDType.eItGame
                    );

                    break;
                }
            }

            // Reached when no owned entry sat exactly one level below the challenged level, which
            // includes a map the player has not unlocked yet.
            if (CurFightMap != null)
            {
                // 增加了新的挂机地点
                BUnlockOutlineMap TmpMapInfoData = new BUnlockOutlineMap();
                TmpMapInfoData.MapID = CurFightMap.MapID;
                TmpMapInfoData.MapLevel = CurFightMap.MapLevel;
                CanBeUsedMaps.Add(TmpMapInfoData);
                CurFightMap = null;

                Dictionary<string, object> analyticsProperties = new Dictionary<string, object>();
                analyticsProperties.Add(string.Format("领地开启数量"), CanBeUsedMaps.Count);
                analyticsProperties.Add(string.Format("领地{0}, 开启时间", TmpMapInfoData.MapID), System.DateTime.Now.ToString());

                Debug.Log(string.Format("-=<Talkingdata : 领地开启数量:{0}>=-", CanBeUsedMaps.Count));
                Debug.Log(string.Format("-=<Talkingdata : 领地{0}, 开启时间:{1}>=-", TmpMapInfoData.MapID, System.DateTime.Now.ToString()));
                CSdkDataListener.ScheduleFuncWithType(SdkDataListener.EnDataType.TalkingData).SdkTrackEventWithParameters(
                    analyticsProperties,
                    SdkDataListener.EventLabelType.eltLevel,
                    SdkDataListener.EventIDType.eItGame
                );
            }

            //下次可以解锁的领地
            CheckOutNeedUnLockMaps();

            // Saving runs last, after CanBeUsedMaps and the pending list have been updated.
            if (m_MyManager != null)
            {
                m_MyManager.Save();
            }

        }
    }

    /// <summary>
    /// Starts an idle fight and reports through _State: 0 if that exact map level is not owned, 1
    /// if two fights are running, 2 if the same map is running at any level, 3 if item 102 is
    /// short, -1 on success, and 9999 if config, player or bag is missing. The checks run in this
    /// order, so a full list answers 1 even for a repeated map.
    /// </summary>
    public void GoOutlineFighting(int _MapID, int _MapLevel, out int _State)
    {
        BDebugLog.Log(string.Format("Fucn:GoOutlineFighting, MapID:{0}, MapLevel:{1}", _MapID, _MapLevel), gameObject);

        bool nFlag = false;

        foreach (BUnlockOutlineMap UnlockData in CanBeUsedMaps)
        {
            if (UnlockData.MapID == _MapID &&
                UnlockData.MapLevel == _MapLevel)
            {
                nFlag = true;
                break;
            }
        }


        if (!nFlag)
        {
            _State = 0;
            BDebugLog.Log(string.Format("Fucn:GoOutlineFighting, State:{0}", _State), gameObject);
            return;
        }

        if (CurFightData.Count >= CanFightIngMaxCount)
        {
            _State = 1;
            BDebugLog.Log(string.Format("Fucn:GoOutlineFighting, State:{0}", _State), gameObject);
            return;
        }

        nFlag = false;
        foreach (BOutlineFightSaveData FindData in CurFightData)
        {
            if (_MapID == FindData.MapID)
            {
                nFlag = true;
                _State = 2;
                BDebugLog.Log(string.Format("Fucn:GoOutlineFighting, State:{0}", _State), gameObject);
                return;
            }
        }

        string OutLineData =  _MapID + "=" + _MapLevel;
        if (BBase.OutLineFightManager != null)
        {
            if (BBase.OutLineFightManager.m_OutlineDataInfo != null)
            {
                BOutlineDataInfo.OutLineFightInfo outlineInfoData =
                    BBase.OutLineFightManager.m_OutlineDataInfo.GetOutlineInfo(OutLineData);

                if (outlineInfoData != null && m_MyManager != null && m_MyManager.MyBag != null)
                {
                    // The balance is checked before anything is charged; a cost of 5 with 3 in the
                    // bag gives state 3 and takes nothing.
                    int nCost = m_MyManager.MyBag.GetItemCount(102);
                    
                    if (outlineInfoData.FightingCost > nCost)
                    {
                         _State = 3;
                        BDebugLog.Log(string.Format("Fucn:GoOutlineFighting, State:{0}", _State), gameObject);
                            return;
                    }
                    
                    // 扣除消耗
                    m_MyManager.MyBag.UseItem(102, outlineInfoData.FightingCost);

                    // 保存状态
                    BOutlineFightSaveData SaveData = new BOutlineFightSaveData();
                    SaveData.MapID = _MapID;
                    SaveData.MapLevel = _MapLevel;

                    // The manager fills in LeftTime before the entry is stored, so the
                    // notification below uses that delay.
                    BBase.OutLineFightManager.GetLeftTime(ref SaveData, m_MyManager.MyVipLevel);

                    // The new entry goes into the caller's shared list, which is what the limit
                    // and same-map checks read.
                    CurFightData.Add(SaveData);


                    // 推送通知
                    PushNotification(SaveData);

                _State = -1;
                BDebugLog.Log(string.Format("Fucn:GoOutlineFighting, State:{0}", _State), gameObject);
                return;
                }
            }
        }

        _State = 9999;
    }

    /// <summary>
    /// Returns the item-102 start cost for a map level, or -1 when the manager, config, player or
    /// bag is missing; the bag balance itself is not read.
    /// </summary>
    public int GetOutlineFighting(int _MapID, int _MapLevel)
    {
        string OutLineData = _MapID + "=" + _MapLevel;
        if (BBase.OutLineFightManager != null)
        {
            if (BBase.OutLineFightManager.m_OutlineDataInfo != null)
            {
                BOutlineDataInfo.OutLineFightInfo outlineInfoData =
                    BBase.OutLineFightManager.m_OutlineDataInfo.GetOutlineInfo(OutLineData);

                if (outlineInfoData != null && m_MyManager != null && m_MyManager.MyBag != null)
                {
                   
                    return outlineInfoData.FightingCost;
                }
            }
        }

        return -1;
    }

    /// <summary>
    /// Fills _GiftList with the display data for the map level's gift and leaves it unchanged when
    /// the manager, config or gift center is missing.
    /// </summary>
    public void GetGiftList(int _MapID, int _MapLevel, ref List<BGiftData.ItemData> _GiftList)
    {
        string OutLineData = _MapID + "=" + _MapLevel;
        if (BBase.OutLineFightManager != null)
        {
            if (BBase.OutLineFightManager.m_OutlineDataInfo != null)
            {
                BOutlineDataInfo.OutLineFightInfo outlineInfoData =
                    BBase.OutLineFightManager.m_OutlineDataInfo.GetOutlineInfo(OutLineData);

                if (BBase.GiftCenter != null && outlineInfoData != null)
                {
                    _GiftList = BBase.GiftCenter.GetGiftShowingData(outlineInfoData.GiftID);
                }
            }
        }
    }

    /// <summary>
    /// Claims an idle fight: gets the gift, adds each item to the player with the gift source, and
    /// removes the entry from CurFightData. The caller should pass the entry held in CurFightData.
    /// If the gift lookup returns null, _GiftList becomes null and the entry stays.
    /// </summary>
    public void Collection(
        ref BOutlineFightSaveData _CurOutLineFightData, 
        ref List<BGiftData.ItemData> _GiftList)
    {
        string OutLineData = _CurOutLineFightData.MapID + "=" + _CurOutLineFightData.MapLevel;
        if (BBase.OutLineFightManager != null)
        {
           if (BBase.OutLineFightManager.m_OutlineDataInfo != null)
            {
                BOutlineDataInfo.OutLineFightInfo outlineInfoData =
                    BBase.OutLineFightManager.m_OutlineDataInfo.GetOutlineInfo(OutLineData);

                if (BBase.GiftCenter != null && outlineInfoData != null)
                {
                    List<BGiftData.ItemData> tmpData = BBase.GiftCenter.GetGift(outlineInfoData.GiftID);
                    if (tmpData != null)
                    {
                        _GiftList = tmpData;
                        if (m_MyManager != null && m_MyManager.MyBag != null)
                        {
                            foreach (BGiftData.ItemData itemData in tmpData)
                            {
                                m_MyManager.AddItem(itemData.ID, itemData.Count, (int)EItemSource.isGift);
                            }

                            // Removal only follows a grant; without a player or bag the gift list
                            // is still returned, but the fight stays listed.
                            CurFightData.Remove(_CurOutLineFightData);
                        }
                    }
                    else
                    {
                        _GiftList = null;
                    }
                }
            }
        }
    }


    /// <summary>
    /// Returns the manager's cost to finish this fight early, or -1 without the manager or its
    /// config.
    /// </summary>
    public int GetFinshedFightCount(ref BOutlineFightSaveData _CurOutLineFightData)
    {
        if (BBase.OutLineFightManager != null)
        {
            if (BBase.OutLineFightManager.m_OutlineDataInfo != null)
            {
                return BBase.OutLineFightManager.GetFinishFightCost(ref _CurOutLineFightData);
            }
        }
        
        return -1;
    }

    /// <summary>
    /// Pays item 101 to end an idle fight at once. _State is 0 if the bag holds less than the
    /// manager's cost, 1 after charging, zeroing LeftTime and cancelling the notification, and 9999
    /// if the manager, config, player or bag is missing. The entry stays in CurFightData for
    /// Collection.
    /// </summary>
    public void FinishFighting(ref BOutlineFightSaveData _CurOutLineFightData, out int _State)
    {
        if (BBase.OutLineFightManager != null)
        {
            if (BBase.OutLineFightManager.m_OutlineDataInfo != null)
            {
                int nNeedCost = BBase.OutLineFightManager.GetFinishFightCost(ref _CurOutLineFightData);
                if (m_MyManager != null && m_MyManager.MyBag != null)
                {
                    if (nNeedCost > m_MyManager.MyBag.GetItemCount(101) )
                    {
                         _State = 0;
                            return;
                    }
                    
                    // 扣除消耗
                    m_MyManager.MyBag.UseItem(101, nNeedCost);
                    // A LeftTime of 0 is what marks the fight as finished for later reads of this
                    // entry.
                    _CurOutLineFightData.LeftTime = 0;

                    // 取消掉本地推送
                    string NotificationName = string.Format("OutlineFight Map:{0} Level:{1}", _CurOutLineFightData.MapID,
                                                       _CurOutLineFightData.MapLevel);
                    // Uses the same text that PushNotification sets as NotificationID for this map
                    // and level.
                    CNotificationBehaviour.Instance.CleanNotification(NotificationName);

                    _State = 1;
                    return;
                }
            }
        } 

        _State = 9999;
    }

    /// <summary>
    /// Null unless a challenge started by UnLockFightMapByFighting has not been completed yet.
    /// </summary>
    public BUnlockOutlineMap GetCurFightMap()
    {
        return CurFightMap;
    }

    /// <summary>
    /// Schedules a local notification that fires after the entry's LeftTime seconds, counted from
    /// now.
    /// </summary>
    void PushNotification(BOutlineFightSaveData _Data)
    {
        CNotificationData notification = new CNotificationData();
        notification.NotificationID = string.Format("OutlineFight Map:{0} Level:{1}", _Data.MapID, _Data.MapLevel);
        notification.Title = "倒霉熊皇牌空战 挂机完成";
        notification.Text = string.Format("倒霉熊皇牌空战 挂机模式 地图{0} 挂机完成", _Data.MapID);
        notification.LeftSecond = _Data.LeftTime;
        notification.BeginTime = System.DateTime.Now;
        // Android ID is 1000 plus MapID, so map 3 gets 1003; each map has one ID, which fits the
        // one-fight-per-map check in GoOutlineFighting.
        notification.AndroidNotifiID = 1000 + _Data.MapID;
        CNotificationBehaviour.Instance.NotificationMessage(notification);

        BDebugLog.Log(string.Format("Func:GoOutlineFighting, 推送完成"), gameObject);
    }

}
