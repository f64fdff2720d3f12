/// <summary>
/// 领地界面 领地内容
/// </summary>
using UnityEngine;
using System.Collections.Generic;
using NL.U3D.UI;
using NL.U3D.UI.WindowFram;

/// <summary>
/// Territory map module. It keeps every zone element found under it, recomputes each element's
/// state from the map lists in BBase.MY.MyOutLineCtrl, and passes its elements' messages up to the
/// window.
/// </summary>
public class BUILigeanceZoneContentMod : BUIBaseModule
{
    /// <summary>
    /// Each member takes the value of a LigeanceMsgType member, so casting between the two enums
    /// keeps the same message kind.
    /// </summary>
    public enum EZONEMODULETYPE
    {
        ezmtNone = (int)UILigeanceData.LigeanceMsgType.lmtRefreshZoneContent,
        ezmtShowComfirm = (int)UILigeanceData.LigeanceMsgType.lmtPopupConfirmChanllenge,
        ezmtShowOnhookComfirm = (int)UILigeanceData.LigeanceMsgType.lmtPopupConfirmOnhook,
        ezmtShowSpeedUpComfirm = (int)UILigeanceData.LigeanceMsgType.lmtPopupConfirmSpeedup,
    }

    #region 内部数据
    /// <summary>
    /// 领地界面指针
    /// </summary>
    public BUILigeanceWindow m_Owner;
    public BUILigeanceWindow Owner
    {
        get { return m_Owner; }
        set { m_Owner = value; }
    }

    /// <summary>
    /// 领地内容Element列表
    /// </summary>
    private List<BUILigeanceZoneElementCom> mZoneElementList;
    #endregion


    #region BuiMoudle

    protected override void Awake()
    {
        base.Awake();
        if (Owner == null)
        {
            // When Owner is not assigned, the nearest BUILigeanceWindow in the parents is used.
            Owner = GetComponentInParent<BUILigeanceWindow>();
        }
    }

    void OnEnable()
    {
        // Zone content is refreshed on every enable. No element is updated until InitBaseMoudle
        // has filled mZoneElementList.
        RefreshZoneContent();
        SendMsgToZoneInfo();
    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // Zone elements are collected only here, so RefreshZoneContent has nothing to update
        // before this call.
        InitZoneContent();//初始化领地内容
    }

    /// <summary>
    /// 其他模块给到此模块的信息处理
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        //模块信息处理
        DealWithMsg(_Msg, _HParam, _LParam, _Data);

        // The message is handled locally before the base class sees it.
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }

    /// <summary>
    /// 此模块的组件传出消息处理
    /// </summary>
    /// <param name="_Who"></param>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // Element messages are handled here first and then always passed to the window. The window
        // opens the popup that matches _HParam, or sends refreshes back to this module.
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        //模块信息处理
        DealWithMsg(_Msg, _HParam, _LParam, _Data);

        //传递至父物体window链
        m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
    }

    private void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // Only lmtRefreshZoneContent triggers work here. Popup kinds pass through untouched.
        switch ((UILigeanceData.LigeanceMsgType)_HParam)
        {
            case UILigeanceData.LigeanceMsgType.lmtRefreshZoneContent:
                RefreshZoneContent();
                SendMsgToZoneInfo();
                break;
        }
    }

    #endregion

    #region basic function

    /// <summary>
    /// 初始化领地内容
    /// </summary>
    private void InitZoneContent()
    {
        // By Unity's default, GetComponentsInChildren includes active children only, so elements
        // that are inactive at this point are never refreshed.
        BUILigeanceZoneElementCom[] zoneElements = GetComponentsInChildren<BUILigeanceZoneElementCom>();

        // Elements are appended without clearing the list, so a second InitBaseMoudle call adds
        // each element again and refreshes it twice.
        if (mZoneElementList == null)
        {
            mZoneElementList = new List<BUILigeanceZoneElementCom>();
        }

        foreach (BUILigeanceZoneElementCom com in zoneElements)  //初始化所有领土
        {
            mZoneElementList.Add(com);
        }
    }

    /// <summary>
    /// 刷新领地内容
    /// </summary>
    public void RefreshZoneContent()       //初始化解锁信息
    {
        // CheckOutNeedUnLockMaps is called before the null check, so it still runs when no
        // elements have been collected yet.
        BBase.MY.MyOutLineCtrl.CheckOutNeedUnLockMaps();
        if (mZoneElementList == null)
        {
            return;
        }

        //初始化所有解锁数据
        foreach (BUILigeanceZoneElementCom zone in mZoneElementList)
        {
            // Each zone starts as locked, and later rules override earlier ones. A match in
            // CurNeedToUnlockMaps gives zsNeedToUnlock. A match in CanBeUsedMaps gives zsCanLevy,
            // or zsCanLevyUpgrade when isOverStandard is set. A running fight gives zsDoingLevy,
            // or zsWaitCollection when its LeftTime is 0.
            bool isOverStandard = false;//是否超过等级标准
            UILigeanceData.EZoneState eState = UILigeanceData.EZoneState.zsLock;//默认设置=锁定


            foreach (BUnlockOutlineMap unlockMap in BBase.MY.MyOutLineCtrl.CurNeedToUnlockMaps)//判断是否需要解锁
            {
                if (unlockMap.MapID != zone.ZoneId)
                {
                    continue;
                }
                eState = UILigeanceData.EZoneState.zsNeedToUnlock;
                // The element's map fields and fight record are only ever assigned here, never
                // cleared. A zone that drops out of a list keeps its old reference.
                zone.CurNeedToUnlockMap = unlockMap;
                // isOverStandard becomes true when the zone's to-unlock map ID also appears in the
                // usable list.
                foreach (BUnlockOutlineMap mUnlockMap in BBase.MY.MyOutLineCtrl.CanBeUsedMaps)//判断等级限制
                {
                    if (unlockMap.MapID == mUnlockMap.MapID)
                    {
                        isOverStandard = true;
                    }
                }
            }

            // Example: zone 3 appears in both lists with no fight record, giving zsNeedToUnlock
            // and then zsCanLevyUpgrade. If a fight record for map 3 has LeftTime 0, the result
            // becomes zsWaitCollection.
            foreach (BUnlockOutlineMap useMap in BBase.MY.MyOutLineCtrl.CanBeUsedMaps)
            {
                if (useMap.MapID == zone.ZoneId)
                {
                    zone.CanBeUsedMap = useMap;
                    if (isOverStandard == true)//可以解锁征讨战
                    {
                        eState = UILigeanceData.EZoneState.zsCanLevyUpgrade;
                    }
                    else//领取战
                    {
                        eState = UILigeanceData.EZoneState.zsCanLevy;
                    }             

                    foreach (BOutlineFightSaveData fightData in BBase.MY.MyOutLineCtrl.CurFightData)
                    {
                        if (useMap.MapID == fightData.MapID)//如果在征讨挂机中
                        {
                            zone.FightSaveData = fightData;

                            // LeftTime 0 means collection is waiting. Any other value counts as a
                            // fight still running.
                            if (fightData.LeftTime == 0)
                            {
                                eState = UILigeanceData.EZoneState.zsWaitCollection;
                            }
                            else
                            {
                                eState = UILigeanceData.EZoneState.zsDoingLevy;
                            }
                        }
                    }

                }
            }

            // Each element receives the final state only after all three lists have been checked.
            zone.RefreshZoneElementInfo(eState);
        }


    }

    /// <summary>
    /// 发送消息到ZoneInfor模块，刷新Info信息
    /// </summary>
    public void SendMsgToZoneInfo()
    {
    }

    /// <summary>
    /// 检查是否包含需解锁地图
    /// </summary>
    /// <param name="_MapId"></param>
    /// <returns></returns>
    private bool IsContainNeedUnlockMap(int _MapId)
    {
        bool bResult = false;
        return bResult;
    }

    private bool IsContainCanBeUsedMap(int _MapId)
    {
        bool bResult = false;
        return bResult;
    }

    private bool IsContainFightMap(int _MapId)
    {
        bool bResult = false;
        return bResult;
    }

    #endregion
}
