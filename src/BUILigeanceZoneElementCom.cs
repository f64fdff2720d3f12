/*
 * Drives one zone tile of the ligeance screen: it shows which action buttons fit the zone's state,
 * counts down a running offline fight, lists that map's rewards, and passes user actions up to the
 * parent module. The parent sets CanBeUsedMap, CurNeedToUnlockMap and FightSaveData, then calls
 * RefreshZoneElementInfo with a state. That call resets the flags, picks a button layout, updates
 * the level text and rebuilds the reward items. Update polls the remaining time every half second
 * and, once the fight is done, reports the waiting-for-collection state through FreshZoneInfo.
 * Each click handler packs the shared map and fight data into a ZoneInfo and hands it to
 * m_ParentModule.OnComponentCall with a message type.
 */
using NL;
using NL.Message;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

/// <summary>
/// The layout methods use UnlockBtn, UpgradeBtn, OnhookBtn, SpeedupBtn, CollectionBtn and
/// CompleteGo without null checks, so all of them must be assigned before any refresh.
/// </summary>
public class BUILigeanceZoneElementCom : BUIBaseComponent
{
    public Button UnlockBtn;
    public Button UpgradeBtn;
    public Button OnhookBtn;
    public Button SpeedupBtn;
    public Button CollectionBtn;
    public GameObject CompleteGo;
    public Text CountDownTx;
    public Text ZoneLevelTx;
    public int ZoneId;
    /// <summary>
    /// Overwritten from CanBeUsedMap.MapLevel on refresh; OnClickZoneElement asks for the info of
    /// ZoneLevel+1.
    /// </summary>
    public int ZoneLevel;
    public Animator NormalAnim;
    public GameObject SelectAnim;
    public Animator TriggerAnim;
    public RectTransform ContentRt;
    public BUILigeanceRewardItem Mod_RewardItemPrefab;
    public ParticleSystem EFF_CompletePs;
    public ICSoundEFF Mod_SE_NormalBtn;          //普通按钮
    [HideInInspector]
    public BOutlineFightSaveData FightSaveData;
    [HideInInspector]
    public BUnlockOutlineMap CanBeUsedMap;        //当前可以使用的地图
    [HideInInspector]
    public BUnlockOutlineMap CurNeedToUnlockMap;  //当前需要解锁的地图
    /// <summary>
    /// Reward views created from Mod_RewardItemPrefab; they are destroyed and created again on
    /// every RefreshRewardList.
    /// </summary>
    List<BUILigeanceRewardItem> mRewardList;
    /// <summary>
    /// Reward data filled by GetGiftList; the same list is later passed to Collection and to
    /// ItemPop.
    /// </summary>
    List<BGiftData.ItemData> mLigeanceRewardList;
    Color mOpenColor;
    /// <summary>
    /// Set by RefreshZoneElementInfo and by Update when the countdown ends; it is copied into the
    /// ZoneInfo that the on-hook, speed-up and fresh calls send.
    /// </summary>
    public UILigeanceData.EZoneState mZoneState = UILigeanceData.EZoneState.zsLock;
    string mNotYetOpen = "未解锁";
    [HideInInspector]
    public bool mIsDoingLevy = false;
    [HideInInspector]
    public bool mIsWaitCollection = false;
    // 关联管理类
    public BUILigeanceZoneContentMod m_Owner;
    public BUILigeanceZoneContentMod Owner { get { return m_Owner; } set { m_Owner = value; } }
    #region "Function"
    /// <summary>
    /// awake
    /// </summary>
    public void Awake()
    {
        // Falls back to the nearest parent content module when none was assigned;
        // OnClickZoneCollection reaches the item pop-up through Owner.Owner.
        if (Owner == null)
        {
            Owner = GetComponentInParent<BUILigeanceZoneContentMod>();
        }
    }
    /// <summary>
    /// 初始化函数
    /// </summary>
    /// <param name="_ParentModule"></param>
    /// <param name="_Data"></param>
    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);
    }

    /// <summary>
    /// 通知函数
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }

    /// <summary>
    /// 刷新数据函数
    /// </summary>
    /// <param name="_Data"></param>
    public override void RefreshComponentData(object[] _Data)
    {
        base.RefreshComponentData(_Data);
    }

    /// <summary>
    /// 这里非常重要，lasttime隔多长时间更新，把原来1S更新一次改为0.5秒
    /// </summary>
	public float LastTime = 0;
    /// <summary>
    /// Throttled on unscaled real time. For example, with LastTime 10.0 a frame at 10.4 does
    /// nothing, while a frame at 10.6 runs the body and stores 10.6.
    /// </summary>
    void Update()
    {
        if (LastTime + 0.5f < Time.realtimeSinceStartup)
        {
            if (mIsDoingLevy && !mIsWaitCollection)
            {
                if (FightSaveData != null)
                {
                    if (CountDownTx != null)
                    {
                        string leftTime = BBase.MY.MyOutLineCtrl.GetLeftTimeShower(ref FightSaveData);
                        // GetLeftTimeShower returns the literal "Done" when the fight has
                        // finished; any other string is shown as the time left.
                        if (leftTime != "Done")
                        {
                            CountDownTx.text = leftTime;
                        }
                        else
                        {
                            if (EFF_CompletePs != null)
                            {
                                EFF_CompletePs.Play();
                            }
                            // The flag is set first so later ticks stop polling; FreshZoneInfo
                            // then sends zsWaitCollection to the parent, and this method does not
                            // change the buttons itself.
                            mIsWaitCollection = true;
                            CountDownTx.text = "00:00:00";
                            mZoneState = UILigeanceData.EZoneState.zsWaitCollection;
                            FreshZoneInfo();
                        }
                    }
                }
            }
            // Written on every tick, whatever the state, so the half-second rhythm holds.
            LastTime = Time.realtimeSinceStartup;   //LastTime变成当前时间
        }
    }
    /// <summary>
    /// 获取元素被点到
    /// </summary>
    public void OnClickZoneElement()
    {
        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }
        // The hint appears only when there is still a map to unlock.
        if (CurNeedToUnlockMap != null)
        {
            // Asks for the next level's info. For example, ZoneLevel 0 gives the unlock wording,
            // ZoneLevel 3 gives the upgrade wording, and both add the stage number from
            // UnlockCondition; a NextLevel of -1 means every level is done.
            BOutlineDataInfo.OutLineFightInfo nextfInfo = BBase.OutLineFightManager.GetNextOutLineInfo(ZoneId, ZoneLevel+1);
            if (!object.ReferenceEquals(nextfInfo, null))
            {
                string alertInfo = string.Empty;
				if (nextfInfo.NextLevel == -1)
                {
                    alertInfo = "该区域已经全部升级成功";
                }
                else
                {
                    if (ZoneLevel == 0)
                    {
                        alertInfo = "该区域解锁需完成";
                    }
                    else
                    {
                        alertInfo = "该区域升级需完成";
                    }
					alertInfo +=string.Format("第{0}关",nextfInfo.UnlockCondition);
                }
                DTRoot.ROOT.ShowMessage(alertInfo);
            }
        }
    }
    /// <summary>
    /// 元素中解锁按钮被点击
    /// </summary>
    public void OnClickZoneUnlock()
    {
        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }
        // Reads CurNeedToUnlockMap.MapID, so this expects the map set that comes with the
        // zsNeedToUnlock layout, where this button is shown.
        string alertInfo = string.Format("要解锁地图{0} 需要先试炼挑战，是否接受挑战", CurNeedToUnlockMap.MapID);
        UILigeanceData.ZoneInfo trignInfo = new UILigeanceData.ZoneInfo();
        trignInfo.CanBeUsedMap = CanBeUsedMap;
        trignInfo.CurNeedToUnlockMap = CurNeedToUnlockMap;
        trignInfo.FightSaveData = FightSaveData;
        List<object> arrayList = new List<object>();
        arrayList.Add(trignInfo);
        // The prompt text goes up as the message string, and the message type tells the parent to
        // show a confirm dialog.
        m_ParentModule.OnComponentCall(this, alertInfo, (int)BUILigeanceZoneContentMod.EZONEMODULETYPE.ezmtShowComfirm, 0, arrayList.ToArray());
    }
    /// <summary>
    /// 元素中升级按钮被点击
    /// </summary>
    public void OnClickZoneUpgrade()
    {
        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }
        // Uses the same message type as unlock and differs only in the text; ZoneId and ZoneState
        // are not filled here, unlike the on-hook and speed-up calls.
        string alertInfo = "要升级挂机等级需要先试炼挑战，是否接受挑战";
        UILigeanceData.ZoneInfo trignInfo = new UILigeanceData.ZoneInfo();
        trignInfo.CanBeUsedMap = CanBeUsedMap;
        trignInfo.CurNeedToUnlockMap = CurNeedToUnlockMap;
        trignInfo.FightSaveData = FightSaveData;
        List<object> arrayList = new List<object>();
        arrayList.Add(trignInfo);
        m_ParentModule.OnComponentCall(this, alertInfo, (int)BUILigeanceZoneContentMod.EZONEMODULETYPE.ezmtShowComfirm, 0, arrayList.ToArray());
    }
    /// <summary>
    /// 元素中挂机按钮被按下
    /// </summary>
    public void OnClickZoneOnhook()
    {
        string leftTimeStr = string.Empty;
        string alertInfo = string.Empty;

        // With no usable map, alertInfo stays empty, but the request is still sent to the parent.
        if (CanBeUsedMap != null)
        {
            // The fight count is shown to the player as the fuel cost, next to the duration for
            // that map and level.
            int nFightCount = BBase.MY.MyOutLineCtrl.GetOutlineFighting(CanBeUsedMap.MapID, CanBeUsedMap.MapLevel);
            leftTimeStr = BBase.MY.MyOutLineCtrl.GetLeftTimeShower(CanBeUsedMap.MapID, CanBeUsedMap.MapLevel);
            alertInfo = string.Format("地图 {0} 本次挂机要消耗燃料{1}个, 需要时间{2} 是否确认", CanBeUsedMap.MapID, nFightCount, leftTimeStr);
        }

        UILigeanceData.ZoneInfo trignInfo = new UILigeanceData.ZoneInfo();
        trignInfo.CanBeUsedMap = CanBeUsedMap;
        trignInfo.CurNeedToUnlockMap = CurNeedToUnlockMap;
        trignInfo.FightSaveData = FightSaveData;
        trignInfo.ZoneId = ZoneId;
        trignInfo.ZoneState = mZoneState;
        List<object> arrayList = new List<object>();
        arrayList.Add(trignInfo);
        m_ParentModule.OnComponentCall(this, alertInfo, (int)BUILigeanceZoneContentMod.EZONEMODULETYPE.ezmtShowOnhookComfirm, 0, arrayList.ToArray());
    }
    /// <summary>
    /// 加速按钮被按下
    /// </summary>
    public void OnClickZoneSpeedup()
    {
        // The count from GetFinshedFightCount is shown as the diamond cost of speeding up.
        int nNeedMoney = BBase.MY.MyOutLineCtrl.GetFinshedFightCount(ref FightSaveData);
        string alertInfo = string.Format("确认消耗{0}钻石来加速", nNeedMoney);

        UILigeanceData.ZoneInfo trignInfo = new UILigeanceData.ZoneInfo();
        trignInfo.CanBeUsedMap = CanBeUsedMap;
        trignInfo.CurNeedToUnlockMap = CurNeedToUnlockMap;
        trignInfo.FightSaveData = FightSaveData;
        trignInfo.ZoneId = ZoneId;
        trignInfo.ZoneState = mZoneState;
        List<object> arrayList = new List<object>();
        arrayList.Add(trignInfo);
        m_ParentModule.OnComponentCall(this, alertInfo, (int)BUILigeanceZoneContentMod.EZONEMODULETYPE.ezmtShowSpeedUpComfirm, 0, arrayList.ToArray());
    }
    /// <summary>
    /// 收获按钮被按下
    /// </summary>
    public void OnClickZoneCollection()
    {
        // Collection runs before the parent is told (with ezmtNone and no data) and before ItemPop
        // is given the reward list as Collection left it.
        if (FightSaveData != null && mLigeanceRewardList != null)
        {
            BBase.MY.MyOutLineCtrl.Collection(ref FightSaveData, ref mLigeanceRewardList);
            //没得到货币，仅仅刷新地图领取状态
            m_ParentModule.OnComponentCall(this, string.Empty, (int)BUILigeanceZoneContentMod.EZONEMODULETYPE.ezmtNone, 0, null);
            Owner.Owner.ItemPop.CreateItem(mLigeanceRewardList);
        }
    }
    #endregion
    #region "Fresh"
    /// <summary>
    /// 刷新元素数据
    /// </summary>
    public void RefreshZoneElementInfo(UILigeanceData.EZoneState _ZoneState)
    {
        // Both flags are cleared before the layout runs, so leaving the doing-levy or
        // wait-collection state stops the countdown; only those two layouts set them again.
        mIsDoingLevy = false;
        mIsWaitCollection = false;
        mZoneState = _ZoneState;
        // Any value not listed here leaves the buttons as they were.
        switch (mZoneState)
        {
            case UILigeanceData.EZoneState.zsLock:
                ZoneEleLockState();
                break;
            case UILigeanceData.EZoneState.zsNeedToUnlock:
                ZoneEleNeedToUnlockState();
                break;
            case UILigeanceData.EZoneState.zsCanLevy:
                ZoneEleCanLevyState();
                break;
            case UILigeanceData.EZoneState.zsCanLevyUpgrade:
                ZoneEleCanLevyUpgradeState();
                break;
            case UILigeanceData.EZoneState.zsDoingLevy:
                ZoneEleDoingLevyState();
                break;
            case UILigeanceData.EZoneState.zsWaitCollection:
                ZoneEleWaitCollectionState();
                break;
            default:
                break;
        }
        //更新等级
        if (!object.ReferenceEquals(CanBeUsedMap, null))
        {
            if (!object.ReferenceEquals(ZoneLevelTx, null))
            {
                // A level of zero or below shows as Lv.0; for example, MapLevel -1 gives ZoneLevel
                // 0 and "Lv.0".
                if (CanBeUsedMap.MapLevel > 0)
                {
                    ZoneLevel = CanBeUsedMap.MapLevel;
                    ZoneLevelTx.text = "Lv." + CanBeUsedMap.MapLevel.ToString();
                }
                else
                {
                    ZoneLevel = 0;
                    ZoneLevelTx.text = "Lv.0";
                }
            }
        }
        //刷新收获列表
        RefreshRewardList();
        // The completion marker is visible only after the wait-collection layout, because the
        // flags were reset at the top.
        CompleteGo.SetActive(mIsWaitCollection);
    }

    /// <summary>
    /// Hides every button. SpeedupBtn only has its visibility changed in every layout; its
    /// interactable flag is never touched.
    /// </summary>
    void ZoneEleLockState()
    {   //最大等级时显示00：00：00
        if (CountDownTx != null)
        {
            CountDownTx.text = "00:00:00";
        }
        UnlockBtn.gameObject.SetActive(false);
        UnlockBtn.interactable = false;
        UpgradeBtn.gameObject.SetActive(false);
        UpgradeBtn.interactable = false;
        OnhookBtn.gameObject.SetActive(false);
        OnhookBtn.interactable = false;
        SpeedupBtn.gameObject.SetActive(false);
        CollectionBtn.gameObject.SetActive(false);
        CollectionBtn.interactable = false;
        if (CountDownTx != null)
        {
            CountDownTx.text = "00:00:00";
        }
    }

    void ZoneEleNeedToUnlockState()
    {   //地区解锁状态
        if (CountDownTx != null)
        {
            CountDownTx.text = "00:00:00";
        }
        UnlockBtn.gameObject.SetActive(true);
        UnlockBtn.interactable = true;
        UpgradeBtn.gameObject.SetActive(false);
        UpgradeBtn.interactable = false;
        OnhookBtn.gameObject.SetActive(false);
        OnhookBtn.interactable = false;
        SpeedupBtn.gameObject.SetActive(false);
        CollectionBtn.gameObject.SetActive(false);
        CollectionBtn.interactable = false;
    }

    void ZoneEleCanLevyState()
    {   //可获取状态
        if (CountDownTx != null)
        {
            CountDownTx.text = "00:00:00";
        }
        UnlockBtn.gameObject.SetActive(false);
        UnlockBtn.interactable = false;
        UpgradeBtn.gameObject.SetActive(false);
        UpgradeBtn.interactable = false;
        OnhookBtn.gameObject.SetActive(true);
        OnhookBtn.interactable = true;
        SpeedupBtn.gameObject.SetActive(false);
        CollectionBtn.gameObject.SetActive(false);
        CollectionBtn.interactable = false;
    }

    void ZoneEleCanLevyUpgradeState()
    {   //可获取升级状态
        if (CountDownTx != null)
        {
            CountDownTx.text = "00:00:00";
        }
        UnlockBtn.gameObject.SetActive(false);
        UnlockBtn.interactable = false;
        UpgradeBtn.gameObject.SetActive(true);
        UpgradeBtn.interactable = true;
        OnhookBtn.gameObject.SetActive(true);
        OnhookBtn.interactable = true;
        SpeedupBtn.gameObject.SetActive(false);
        CollectionBtn.gameObject.SetActive(false);
        CollectionBtn.interactable = false;
    }

    /// <summary>
    /// Leaves CountDownTx alone; Update fills it within half a second.
    /// </summary>
    void ZoneEleDoingLevyState()
    {   //挂机状态
        mIsDoingLevy = true;
        UnlockBtn.gameObject.SetActive(false);
        UnlockBtn.interactable = false;
        UpgradeBtn.gameObject.SetActive(false);
        UpgradeBtn.interactable = false;
        OnhookBtn.gameObject.SetActive(false);
        OnhookBtn.interactable = false;
        SpeedupBtn.gameObject.SetActive(true);
        CollectionBtn.gameObject.SetActive(false);
        CollectionBtn.interactable = false;
    }

    /// <summary>
    /// Only Collection is offered; the countdown is pinned to zero.
    /// </summary>
    void ZoneEleWaitCollectionState()
    {   //领取状态100%挂机完成
        if (CountDownTx != null)
        {
            CountDownTx.text = "00:00:00";
        }
        mIsWaitCollection = true;
        UnlockBtn.gameObject.SetActive(false);
        UnlockBtn.interactable = false;
        UpgradeBtn.gameObject.SetActive(false);
        UpgradeBtn.interactable = false;
        OnhookBtn.gameObject.SetActive(false);
        OnhookBtn.interactable = false;
        SpeedupBtn.gameObject.SetActive(false);
        CollectionBtn.gameObject.SetActive(true);
        CollectionBtn.interactable = true;
    }
    /// <summary>
    /// param b被选择标志
    /// </summary>
    public void SelectElement()
    {
    }
    /// <summary>
    /// 被反选标志
    /// </summary>
    public void DeselectElement()
    {
    }
    /// <summary>
    /// 刷新元素面板的函数调用部分
    /// </summary>
    private void FreshZoneInfo()
    {
        // Sends the current state with the map and fight data but not ZoneId, using ezmtNone so
        // the parent only refreshes.
        UILigeanceData.ZoneInfo trignInfo = new UILigeanceData.ZoneInfo();
        trignInfo.CanBeUsedMap = CanBeUsedMap;
        trignInfo.CurNeedToUnlockMap = CurNeedToUnlockMap;
        trignInfo.FightSaveData = FightSaveData;
        trignInfo.ZoneState = mZoneState;
        List<object> arrayList = new List<object>();
        arrayList.Add(trignInfo);
        m_ParentModule.OnComponentCall(this, string.Empty, (int)BUILigeanceZoneContentMod.EZONEMODULETYPE.ezmtNone, 0, arrayList.ToArray());
    }
    #endregion
    /// <summary>
    /// 刷新奖励
    /// </summary>
    private void RefreshRewardList()
    {
        if (mLigeanceRewardList == null)
        {
            mLigeanceRewardList = new List<BGiftData.ItemData>();
        }
        // A negative MapID or MapLevel marks no usable map yet, so the rewards of the map still to
        // unlock are previewed; for example, CanBeUsedMap.MapID -1 lists CurNeedToUnlockMap's
        // rewards.
        if (CanBeUsedMap.MapID < 0 || CanBeUsedMap.MapLevel < 0)
        {
            BBase.MY.MyOutLineCtrl.GetGiftList(CurNeedToUnlockMap.MapID, CurNeedToUnlockMap.MapLevel, ref mLigeanceRewardList);
        }
        else
        {
            BBase.MY.MyOutLineCtrl.GetGiftList(CanBeUsedMap.MapID, CanBeUsedMap.MapLevel, ref mLigeanceRewardList);
        }
        if (mRewardList == null)
        {
            mRewardList = new List<BUILigeanceRewardItem>();
        }
        // Old views are destroyed before new ones are built, so views never pile up; entries that
        // compare as null are skipped.
        if (mRewardList.Count > 0)
        {
            foreach (BUILigeanceRewardItem ligeanceReward in mRewardList)
            {
                if (ligeanceReward == null)
                {
                }
                else
                {
                    Destroy(ligeanceReward.gameObject);
                }
            }
            mRewardList.Clear();
        }
        // Without a prefab or ContentRt no views are built, but mLigeanceRewardList is still
        // filled, so collection still works.
        if (Mod_RewardItemPrefab != null)
        {
            if (ContentRt != null)
            {
                foreach (BGiftData.ItemData ligeanceReward in mLigeanceRewardList)
                {
                    if (ligeanceReward == null)
                    {
                    }
                    else
                    {
                        BUILigeanceRewardItem itemRew = Instantiate<BUILigeanceRewardItem>(Mod_RewardItemPrefab);
                        if (itemRew != null)
                        {
                            // InitItem gets ContentRt as the parent along with the item ID and
                            // count.
                            itemRew.InitItem(ContentRt, ligeanceReward.ID, ligeanceReward.Count);
                        }
                        mRewardList.Add(itemRew);
                    }
                }
            }
        }
    }
}
/// <summary>
/// Adds only empty Start and Update methods; InitItem and the rest of its behavior come from
/// BUIComBaseRewardItem.
/// </summary>
public class BUILigeanceRewardItem : BUIComBaseRewardItem
{
    void Start()
    {

    }

    void Update()
    {

    }
}
