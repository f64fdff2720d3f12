/*
 * Drives the hangar screen. It finds its child modules, fills the plane scroll list, and routes
 * module messages to purchase, unlock and enhancement handlers. When the scroll module reports a
 * selection, mFighter and mRole are set, and the owned records mMyRole and mMyFighter are fetched
 * from them; these four fields are the shared state the handlers read. Each purchase or upgrade
 * goes through BBase.MY.UpgradeCenter, and a shortage result turns into a prompt to open a store.
 * After an action, AfterBuy refreshes currency and re-fetches the owned records. It then runs the
 * Updater coroutine, which re-sends data to the plane and role modules and re-enables their
 * controls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using NL.U3D.UI.WindowFram;
using System;

public class BUIHangarWindow : DeskTop {

    public BUI_PlaneShower PlaneShower;

    public List<Sprite> PlaneRankList;

    public Toggle PlanePanelTge;

    public Toggle RolePanelTge;

    /// <summary>
    /// Played only after a successful enhancement; leaving an entry null skips that sound.
    /// </summary>
    public ICSoundEFF Mod_SE_EnhanceRole;
    public ICSoundEFF Mod_SE_EnhancePlane;

    // 合体预览
    BUI_PlaneShower m_PlaneShower;

    #region Mod相关

    /// <summary>
    /// Assigned in Loader; every use null-checks them, so a module missing from the window simply
    /// has its messages skipped.
    /// </summary>
    BUIHangarShowPlaneModule ShowPlaneMod;
    BUIHangarPlaneScrollMod   PlaneScrollMod;
    BUIHangarShowRoleModule ShowRoleMod;
    BUIModCurrency CurrencyMod; // Mod货币
    BUIConfirmPayModule ConfirmPayModule;

    /// <summary>
    /// Cleared by each of the panel close handlers below.
    /// </summary>
    BUIHangarBaseUPMod m_OpeningBaseUpGradeUI;
    BUIHangarBaseUPMod m_NextOpenBaseUpGradeUI;

    UnityAction m_OnOpenFinishedAction;

    #endregion

    /// <summary>
    /// Owned records for the browsed plane and its role; they are re-fetched in OnPlaneChanged and
    /// in AfterBuy, since a purchase can create or change them.
    /// </summary>
    BMyFighter mMyFighter;
    BMyRole mMyRole;
    /// <summary>
    /// Static definitions of the browsed plane and its role, set when the scroll module reports a
    /// selection; while either is null the change and update paths return early.
    /// </summary>
    BHFighter mFighter;
    BHRole mRole;

    #region override method

    /// <summary>
    /// Module lookup starts before base.Init's enumerator is handed back, and InitMappingNodeList
    /// runs after InitAllUIModule has started that lookup.
    /// </summary>
    protected override IEnumerator<int> Init()
    {
        ICMusicPlayer.PlayMainMenuMusic();
        InitAllUIModule();
        InitMappingNodeList();

        return base.Init();
    }

    /// <summary>
    /// Hides the preview object before the base close runs; DoOpen shows it again.
    /// </summary>
    public override float CloseWindow()
    {
        // 合体预览
        if (m_PlaneShower != null )
        {
            m_PlaneShower.gameObject.SetActive(false);
        }

        return base.CloseWindow();
    }

    /// <summary>开启</summary>
    public override void DoOpen()
    {
        base.DoOpen();
        // 合体预览
        if (m_PlaneShower != null)
        {
            m_PlaneShower.gameObject.SetActive(true);
        }
        // Re-sends plane and role data on every open; before the first plane selection mFighter
        // and mRole are null and the coroutine exits at once.
        UpdateWindowData();   // 更新窗口hide
    }

    /// <summary>
    /// Loader's part before its first yield runs immediately inside StartCoroutine, so the display,
    /// currency and pay modules are assigned here, while the scroll list is only built after the
    /// later waits.
    /// </summary>
    public override void InitAllUIModule()
    {
        base.InitAllUIModule();

        // 如果这里init是异步的时候，需要协程在module初始化完成后在去操作
        StartCoroutine(Loader());

    }

    /// <summary>
    /// Builds the scroll list from every hangar plane except the equipped one, pausing 0.02 s per
    /// entry so icon loading spreads over frames, then inserts the equipped plane and hands the
    /// array to the scroll module once.
    /// </summary>
    IEnumerator Loader()
    {
        #region ShowPlaneMod

        ShowPlaneMod = GetModuleByType<BUIHangarShowPlaneModule>();
        if (ShowPlaneMod != null)
        {
            ShowPlaneMod.InitBaseMoudle(this, null);
        }

        #endregion

        #region ShowRoleMod

        ShowRoleMod = GetModuleByType<BUIHangarShowRoleModule>();
        if (ShowRoleMod != null)
        {
            ShowRoleMod.InitBaseMoudle(this, null);
        }

        #endregion

        #region CurrencyMod
        CurrencyMod = GetModuleByType<BUIModCurrency>();
        if (CurrencyMod != null)
        {
            CurrencyMod.InitBaseMoudle(this, null);
        }
        #endregion

        #region ConfirmPayMod
        ConfirmPayModule = GetModuleByType<BUIConfirmPayModule>();
        if (ConfirmPayModule != null)
        {
            ConfirmPayModule.InitBaseMoudle(this, null);
        }
        #endregion

        //飞机列表
        yield return new WaitForSeconds(0.01f);
        // Without the hangar singleton or its plane table the scroll module is left uninitialised.
        if (BHangar.Instance != null && BHangar.Instance.mPlanes != null)
        {
            if (PlaneScrollMod == null)
            {
                PlaneScrollMod = GetModuleByType<BUIHangarPlaneScrollMod>();
            }
            if (PlaneScrollMod != null)
            {
                List<UIHangarData.SelectUIElementData> tmpDatas = new List<UIHangarData.SelectUIElementData>();
                foreach (KeyValuePair<int, BHFighter> tmpValue in BHangar.Instance.mPlanes)
                {
                    // The equipped plane is skipped here so it appears once, at the position
                    // chosen below.
                    if (tmpValue.Value != null && tmpValue.Key != BBase.MY.NowMyRole.NowFighter.PlaneID)
                    {
                        UIHangarData.SelectUIElementData tmpData = new UIHangarData.SelectUIElementData();
                        tmpData.TypeIndex = tmpValue.Value.roleid;
                        tmpData.IconID = tmpValue.Value.icon;
                        tmpData.Index = tmpValue.Key;

                        // The sprite is taken from the Image on the ICON resource object for this
                        // icon id.
                        tmpData.CurUseSprite = BRResourceMan.GetMod("ICON", tmpValue.Value.icon).GetComponent<Image>().sprite;

                        tmpDatas.Add(tmpData);
                        yield return new WaitForSeconds(0.02f);
                    }
                }

                BHFighter tmpFighter = BHangar.Instance.GetPlane(BBase.MY.NowMyRole.NowFighter.PlaneID);

                UIHangarData.SelectUIElementData tmpCurFighter = new UIHangarData.SelectUIElementData();
                tmpCurFighter.TypeIndex = tmpFighter.roleid;
                tmpCurFighter.IconID = tmpFighter.icon;
                // int.Parse requires the plane's id string to be numeric, or the coroutine throws
                // here.
                tmpCurFighter.Index = int.Parse(tmpFighter.id);

                tmpCurFighter.CurUseSprite = BRResourceMan.GetMod("ICON", tmpFighter.icon).GetComponent<Image>().sprite;
                // Places the equipped plane at index 0 when the other entries are even and at
                // index 1 when odd: with four other planes it goes first, with five it goes
                // second.
                int tmpIndex = tmpDatas.Count % 2;

                tmpDatas.Insert(tmpIndex, tmpCurFighter);

                PlaneScrollMod.InitBaseMoudle(this, tmpDatas.ToArray());
            }
        }

        yield return 0;
    }

    #endregion

    #region 回调

    /// <summary>
    /// Dispatches on the sender's type and then on _HParam, each code tested with its own if, and
    /// passes every message on to the base handler afterwards.
    /// </summary>
    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {

        if (_Who is BUIHangarPlaneScrollMod)
        {
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneItemDrag)
            {//拖拽条启动
                OnPlaneMoveStart();
            }
            // 选择飞机的回调
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneItemChanged)
            {
                // _LParam carries the selected plane id; mFighter and mRole have to be set before
                // OnPlaneChanged, which returns early if either is null.
                int IDChanged = _LParam;
                mFighter = BBase.HANGAR.GetPlane(IDChanged);
                mRole = BBase.HANGAR.GetRole(mFighter.roleid);

                 // OnPlaneChanged closes module controls and starts the data refresh; OnPlaneStand
                 // right after reopens the controls.
                 OnPlaneChanged(IDChanged);

                //复原为机体展示方式
                OnPlaneStand();
            }
        }

        if (_Who is BUIHangarShowPlaneModule)
        {
            #region IconButton回调
            //攻击模块回调
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneAttEnhance)
            {
                OnPlaneATTEnhance();
            }
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneAttEnhanceMost)
            {
                OnPlaneATTEnhanceMost();
            }

            //防御模块回调
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneHpEnhance)
            {
                OnPlaneHPEnhance();
            }
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneHpEnhanceMost)
            {
                OnPlaneHPEnhanceMost();

            }
            //暴击模块回调
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneCrtEnhance)
            {
                OnPlaneCRTEnhance();
            }
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneCrtEnhanceMost)
            {
                OnPlaneCRTEnhanceMost();

            }
            #endregion

            #region 出击按钮
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneGoFight)
            {
                OnGoFight();

            }
            #endregion

            #region 激活模型面板
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtRoleBtn)
            {
                // ReferenceEquals tests for a true null reference rather than using Unity's
                // overloaded null check.
                if (!ReferenceEquals(RolePanelTge, null))
                    RolePanelTge.isOn = true;
            }
            #endregion

            #region 激活飞机icon面板
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneBtn)
            {
                if (!ReferenceEquals(PlanePanelTge, null))
                    PlanePanelTge.isOn = true;
            }
            #endregion

            #region 补充金币面板消息打开
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneBreak)
            {
                // This code and the role module's hmtConfirmPayModOpen both open the pay
                // confirmation in its stand state, forwarding _Msg, _LParam and _Data unchanged.
                if (ConfirmPayModule != null)
                    ConfirmPayModule.CallUIModuleDo(_Msg, (int)UIHangarData.ConfirmPayModuleHMsg.hmtConfirmPayModStand, _LParam, _Data);
            }
            #endregion

        }

        if (_Who is BUIHangarShowRoleModule)
        {
            #region IconButton回调
            //激活模型回调
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtRoleEnhance)
            {
                OnRoleEnhance();
            }
            #endregion

            #region 补充金币面板消息打开
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtConfirmPayModOpen)
            {
                if (ConfirmPayModule != null)
                    ConfirmPayModule.CallUIModuleDo(_Msg, (int)UIHangarData.ConfirmPayModuleHMsg.hmtConfirmPayModStand, _LParam, _Data);
            }
            #endregion
        }

        // Messages from the pay module trigger the actual purchase and upgrade handlers.
        if (_Who is BUIConfirmPayModule)
        {
            #region 购买回调
            //解锁飞机回调
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneBuy)
            {
                OnPlaneBuy();
            }
            #endregion


            #region 进阶按钮惊阶回调
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneBreakThrought)
            {
                OnPlaneBreakThrought();
            }
            #endregion

            #region 出击按钮
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneGoFight)
            {
                OnGoFight();

            }
            #endregion

            #region 紧急修复
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtPlaneUltraEnhance)
            {
                OnPlaneUltraEnhance();
            }
            #endregion

            #region 角色解锁
            if (_HParam == (int)UIHangarData.HangarMsgType.hmtRoleBuy)
            {
                OnRoleBuy();
            }
            #endregion

        }
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    #region 飞机相关
    //飞机开始移动，锁住升级设备按钮
    public void OnPlaneMoveStart()
    {
        // Sends the hooker message and locks the upgrade buttons while the list is dragged; a
        // later selection reopens controls through OnPlaneStand.
        if (ShowPlaneMod != null)
        {
            ShowPlaneMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowPlaneModType.hmtRMHooker, 0, null);
        }
        if (ShowPlaneMod != null)
        {
            ShowPlaneMod.LockUpgradeBtns();
        }
    }
    //飞机改变
    public void OnPlaneChanged(int _PlaneId)
    {
        // The owned records fetched next can be null, and the enhancement and go-fight handlers
        // check for that.
        if (mFighter == null) { return; }
        if (mRole == null) { return; }

        mMyRole = BBase.MY.GetMyRole(mRole.id);
        mMyFighter = BBase.MY.GetMyFighter(_PlaneId);

        if (ShowPlaneMod != null)
        {
            // Controls are closed while data is re-sent; OnPlaneStand or Updater reopens them.
            ShowPlaneMod.CloseModuleControlAndMaskEvent();
        }
        if (PlaneScrollMod != null)
        {
            PlaneScrollMod.CloseModuleControlAndMaskEvent();
        }

        UpdateWindowData();
    }

    /// <summary>
    /// Overload that ignores _now and forwards only the id.
    /// </summary>
    public void OnPlaneChanged(int _PlaneId, BUHero _now)
    {
        OnPlaneChanged(_PlaneId);
    }

    /// <summary>
    /// 更新窗口数据
    /// </summary>
    void UpdateWindowData()
    {
        StartCoroutine(UpdateWindowDataRuner());
    }

    /// <summary>
    /// Both modules get the same array in the order role, owned role, fighter, owned fighter, with
    /// the plane module updated first and the role module 0.2 s later. Null owned records are still
    /// sent.
    /// </summary>
    IEnumerator UpdateWindowDataRuner ()
    {
        if (mFighter == null) { yield break; }
        if (mRole == null) { yield break; }

        List<object> tmpMsg = new List<object>();
        tmpMsg.Add(mRole);
        tmpMsg.Add(mMyRole);
        tmpMsg.Add(mFighter);
        tmpMsg.Add(mMyFighter);

        if (ShowPlaneMod != null)
        {
            ShowPlaneMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowPlaneModType.hmtShowPlaneInit, 0, tmpMsg.ToArray());
        }
        yield return new WaitForSeconds(0.2f);

        if (ShowRoleMod != null)
        {
            ShowRoleMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowRoleModType.hmtShowRoleInit, 0, tmpMsg.ToArray());
        }
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Only reopens module controls, through OnPlaneStand.
    /// </summary>
    void UpdateWindowState ()
    {
        OnPlaneStand();
    }

    //飞机变为架上状态
    public void OnPlaneStand()
    {
        // When the plane module is missing, nothing is reopened, including the scroll list.
        if (ShowPlaneMod == null) { return; }
        if(PlaneScrollMod !=null)
        {
            PlaneScrollMod.OpenModuleControlAndMaskEvent();
        }

        ShowPlaneMod.OpenModuleControlAndMaskEvent();
    }

    //模切换到架上状态
    public void OnHeroModStand()
    {

    }
    //模切换到非架上状态
    public void OnHeroModClose()
    {
        // Clears the reference to the open upgrade panel.
        m_OpeningBaseUpGradeUI = null;
    }

    //出击
    public void OnGoFight()
    {
        // Nothing happens until both owned records exist. Otherwise it makes the browsed pair the
        // active selection, saves, and refreshes through Updater.
        if (mMyFighter == null) { return; }
        if (mMyRole == null) { return; }

        BBase.MY.SelectMyRoleAndMyFighter(mMyRole, mMyFighter);
        BBase.MY.Save();

        StartCoroutine(Updater());
    }


    //花钱解锁飞机
    public void OnPlaneBuy()
    {
        if (mFighter != null)
        {
            // unlocktype 99 takes the real-money route, where the purchase completes in a callback
            // and the unlock effect and AfterBuy run only on success. Other types buy
            // synchronously, and AfterBuy runs whether or not that purchase succeeded.
            if (mFighter.unlocktype == 99)
            {
                BBase.MY.UpgradeCenter.BuyFighterByRmb(int.Parse(mFighter.id), delegate(bool _IsResult, BDItemGroup _Ig)
                {
                    if (_IsResult)
                    {
                        if (ShowPlaneMod != null)
                        {
                            ShowPlaneMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowPlaneModType.hmtShowPlaneUnlock, 0, null);
                        }

                        AfterBuy();
                    }
                });
            }
            else
            {
                BuyResultType lBuyResult = BBase.MY.UpgradeCenter.BuyFighter(int.Parse(mFighter.id));

                if (lBuyResult != BuyResultType.brtOK)
                {
                    // A failure only produces a prompt for the four shortage results
                    // DealWithBuyResult handles.
                    DealWithBuyResult(lBuyResult);
                }
                else
                {
                    if (ShowPlaneMod != null)
                    {
                        ShowPlaneMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowPlaneModType.hmtShowPlaneUnlock, 0, null);
                    }
                }
                AfterBuy();
            }
        }
    }

    //花钱解锁角色
    public void OnRoleBuy()
    {
        if (mRole != null)
        {
            // Same split as OnPlaneBuy: 99 goes through the asynchronous money callback, and
            // anything else goes through BuyRole with AfterBuy run regardless of the result.
            if (mRole.unlocktype == 99)
            {
                BBase.MY.UpgradeCenter.BuyRoleByRmb(mRole.id, delegate(bool _IsResult, BDItemGroup _ig)
                {
                    if (_IsResult)
                    {
                        if (ShowRoleMod != null)
                        {
                            ShowRoleMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowRoleModType.hmtShowRoleUnlock, 0, null);
                        }

                        AfterBuy();
                    }
                });
            }
            else
            {
                BuyResultType lBuyResult = BBase.MY.UpgradeCenter.BuyRole(mRole.id);

                if (lBuyResult != BuyResultType.brtOK)
                {
                    DealWithBuyResult(lBuyResult);
                }
                else
                {
                    if (ShowRoleMod != null)
                    {
                        ShowRoleMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowRoleModType.hmtShowRoleUnlock, 0, null);
                    }
                }
                AfterBuy();
            }
        }
    }


    //角色强化
    public void OnRoleEnhance()
    {
        if (mMyRole != null)
        {
            float ATTValue = mMyRole.LevelInfo.att;

            float HPValue = mMyRole.LevelInfo.hp;

            // On success plays the role sound and the enhance effect; AfterBuy runs in both cases
            // to refresh currency and re-fetch records.
            BuyResultType lBuyResult = BBase.MY.UpgradeCenter.EnhanceRole(mMyRole.RoleID);
            if (lBuyResult != BuyResultType.brtOK)
            {
                DealWithBuyResult(lBuyResult);
            }
            else
            {
                if (Mod_SE_EnhanceRole != null) ICSoundPlayer.Instance.PlaySound(Mod_SE_EnhanceRole);
                if (ShowRoleMod != null)
                {
                    ShowRoleMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowRoleModType.hmtShowRoleEnhanceEffect, 0, null);
                }
            }
            AfterBuy();
        }
    }


    //强化攻击
    public void OnPlaneATTEnhance()
    {
        if (mMyFighter != null)
        {
            float CombatValue = mMyFighter.FighterCombatPoint;

            float ATTValue = mMyFighter.LV_ATT;

            // The second argument picks the stat: 1 for attack here, 2 for HP and 3 for crit
            // below. The third is false for one step and true in the Most variants.
            BuyResultType lBuyResult = BBase.MY.UpgradeCenter.EnhanceFighter(mMyFighter.PlaneID, 1,false);
            if (lBuyResult != BuyResultType.brtOK)
            {
                DealWithBuyResult(lBuyResult);
            }
            else
            {
                if (Mod_SE_EnhancePlane != null) ICSoundPlayer.Instance.PlaySound(Mod_SE_EnhancePlane);

                List<object> tmpMsg = new List<object>();
                tmpMsg.Add(mRole);
                tmpMsg.Add(mMyRole);
                tmpMsg.Add(mFighter);
                tmpMsg.Add(mMyFighter);

                if (ShowPlaneMod != null)
                {
                    // Only the single-step variants send a panel init with the four-item array;
                    // the Most variants rely on the delayed refresh from AfterBuy.
                    ShowPlaneMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowPlaneModType.hmtShowAttPanelInit, 0, tmpMsg.ToArray());
                }
            }
            AfterBuy();
        }
    }

    //强化攻击最大值
    public void OnPlaneATTEnhanceMost()
    {
        if (mMyFighter != null )
        {
            float CombatValue = mMyFighter.FighterCombatPoint;

            float ATTValue = mMyFighter.LV_ATT;

            BuyResultType lBuyResult = BBase.MY.UpgradeCenter.EnhanceFighter(mMyFighter.PlaneID, 1, true);
            if (lBuyResult != BuyResultType.brtOK)
            {
                DealWithBuyResult(lBuyResult);
            }
            else
            {
                if (Mod_SE_EnhancePlane != null) ICSoundPlayer.Instance.PlaySound(Mod_SE_EnhancePlane);
            }

            AfterBuy();
        }

    }

    //强化血量
    public void OnPlaneHPEnhance()
    {
        if (mMyFighter != null )
        {
            float CombatValue = mMyFighter.FighterCombatPoint;

            float HPvalue = mMyFighter.LV_HP;

            BuyResultType lBuyResult = BBase.MY.UpgradeCenter.EnhanceFighter(mMyFighter.PlaneID, 2, false);
            if (lBuyResult != BuyResultType.brtOK)
            {
                DealWithBuyResult(lBuyResult);
            }
            else
            {
                if (Mod_SE_EnhancePlane != null) ICSoundPlayer.Instance.PlaySound(Mod_SE_EnhancePlane);

                List<object> tmpMsg = new List<object>();
                tmpMsg.Add(mRole);
                tmpMsg.Add(mMyRole);
                tmpMsg.Add(mFighter);
                tmpMsg.Add(mMyFighter);

                if (ShowPlaneMod != null)
                {
                    ShowPlaneMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowPlaneModType.hmtShowHpPanelInit, 0, tmpMsg.ToArray());
                }
            }
            AfterBuy();
        }

    }

    //强化血最大值
    public void OnPlaneHPEnhanceMost()
    {
        if (mMyFighter != null)
        {
            float CombatValue = mMyFighter.FighterCombatPoint;

            float HPvalue = mMyFighter.LV_HP;

            BuyResultType lBuyResult = BBase.MY.UpgradeCenter.EnhanceFighter(mMyFighter.PlaneID, 2, true);
            if (lBuyResult != BuyResultType.brtOK)
            {
                DealWithBuyResult(lBuyResult);
            }
            else
            {
                if (Mod_SE_EnhancePlane != null) ICSoundPlayer.Instance.PlaySound(Mod_SE_EnhancePlane);
            }
            AfterBuy();
        }

    }

    //强化暴击
    public void OnPlaneCRTEnhance()
    {
        if (mMyFighter != null )
        {
            float CombatValue = mMyFighter.FighterCombatPoint;

            float CRTvalue = mMyFighter.LV_CRT;

            BuyResultType lBuyResult = BBase.MY.UpgradeCenter.EnhanceFighter(mMyFighter.PlaneID, 3, false);
            if (lBuyResult != BuyResultType.brtOK)
            {
                DealWithBuyResult(lBuyResult);
            }
            else
            {
                if (Mod_SE_EnhancePlane != null) ICSoundPlayer.Instance.PlaySound(Mod_SE_EnhancePlane);

                List<object> tmpMsg = new List<object>();
                tmpMsg.Add(mRole);
                tmpMsg.Add(mMyRole);
                tmpMsg.Add(mFighter);
                tmpMsg.Add(mMyFighter);

                if (ShowPlaneMod != null)
                {
                    ShowPlaneMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowPlaneModType.hmtShowCrtPanelInit, 0, tmpMsg.ToArray());
                }
            }
            AfterBuy();
        }
    }

    //强化暴击
    public void OnPlaneCRTEnhanceMost()
    {
        if (mMyFighter != null)
        {
            float CombatValue = mMyFighter.FighterCombatPoint;

            float CRTvalue = mMyFighter.LV_CRT;

            BuyResultType lBuyResult = BBase.MY.UpgradeCenter.EnhanceFighter(mMyFighter.PlaneID, 3, true);
            if (lBuyResult != BuyResultType.brtOK)
            {
                DealWithBuyResult(lBuyResult);
            }
            else
            {
                if (Mod_SE_EnhancePlane != null) ICSoundPlayer.Instance.PlaySound(Mod_SE_EnhancePlane);
            }
            AfterBuy();
        }
    }

    //突破
    public void OnPlaneBreakThrought()
    {
        if (mMyFighter != null )
        {
            float CombatValue = mMyFighter.FighterCombatPoint;

            float ATTValue = mMyFighter.LV_ATT;

            float HPvalue = mMyFighter.LV_HP;

            float CRTvalue = mMyFighter.LV_CRT;

            // Breakthrough uses BreakFighter instead of EnhanceFighter, and on success re-sends
            // the four-item array with the breakthrough panel message.
            BuyResultType lBuyResult = BBase.MY.UpgradeCenter.BreakFighter(mMyFighter.PlaneID);
            if (lBuyResult != BuyResultType.brtOK)
            {
                DealWithBuyResult(lBuyResult);
            }
            else
            {
                if (Mod_SE_EnhancePlane != null) ICSoundPlayer.Instance.PlaySound(Mod_SE_EnhancePlane);


                List<object> tmpMsg = new List<object>();
                tmpMsg.Add(mRole);
                tmpMsg.Add(mMyRole);
                tmpMsg.Add(mFighter);
                tmpMsg.Add(mMyFighter);

                if (ShowPlaneMod != null)
                {
                    ShowPlaneMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowPlaneModType.hmtShowBreakthrothPanelInit, 0, tmpMsg.ToArray());
                }
            }
            AfterBuy();
        }

    }

    //紧急修复
    public void OnPlaneUltraEnhance()
    {
        if (mMyFighter != null)
        {
            float CombatValue = mMyFighter.FighterCombatPoint;

            float ATTValue = mMyFighter.LV_ATT;

            float HPvalue = mMyFighter.LV_HP;

            float CRTvalue = mMyFighter.LV_CRT;

            // The price comes from the equipped fighter, NowMyRole.NowFighter, while SellBack_SI
            // upgrades mMyFighter. The upgrade happens only once the payment callback reports
            // success.
            BMyFighter lBMyFighter = BBase.MY.NowMyRole.NowFighter;
            BBase.MY.BuyEnhanceNNBBB(lBMyFighter.UltraEnhanceRMBCost,SellBack_SI);

        }
    }

    /// <summary>
    /// Payment callback for OnPlaneUltraEnhance, where a failed payment does nothing at all. On
    /// success it runs UltraEnhanceFighter and, if that succeeds, sends hmtPlaneUltraUp with the
    /// four-item array.
    /// </summary>
    public void SellBack_SI(bool IsSellOK, BDItemGroup _ig)
    {
        if (IsSellOK)
        {
            BuyResultType lBuyResult = BBase.MY.UpgradeCenter.UltraEnhanceFighter(mMyFighter.PlaneID);
            if (lBuyResult != BuyResultType.brtOK)
            {
                DealWithBuyResult(lBuyResult);
            }
            else
            {
                if (Mod_SE_EnhancePlane != null) ICSoundPlayer.Instance.PlaySound(Mod_SE_EnhancePlane);

                List<object> tmpMsg = new List<object>();
                tmpMsg.Add(mRole);
                tmpMsg.Add(mMyRole);
                tmpMsg.Add(mFighter);
                tmpMsg.Add(mMyFighter);

                if (ShowPlaneMod != null)
                {
                    ShowPlaneMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowPlaneModType.hmtPlaneUltraUp, 0, tmpMsg.ToArray());
                }
            }
            // AfterBuy follows any successful payment, even when the upgrade step itself fails.
            AfterBuy();
        }
    }

    //金币弹出框
    public void OnLackCoinModuleYesBtn()
    {
        // The coin prompt opens the coin store; the gem prompt below opens the general store.
        DTRoot.OPEN(EDTWindowType.EDL_MS_CoinStore);
    }
    //宝石弹出框
    public void OnLackGemModuleYesBtn()
    {
        DTRoot.OPEN(EDTWindowType.EDT_MS_Store);
    }
    //购买弹框
    public void OnConfirmPayModuleYesBtn()
    {
    }

    //处理消费结果
    void DealWithBuyResult(BuyResultType _BuyResultType)
    {
        // Handles only four shortage results, each with a cancellable message box whose confirm
        // opens a store. Coins go to the coin store, patches and gems to the general store, and
        // diamonds to the diamond store. Any other result shows nothing.
        switch (_BuyResultType)
        {
            //金币弹出框
            case BuyResultType.brtNoEnoughCoin:

                DTRoot.ROOT.ShowMessage(EMessageBoxType.EMBT_Cancel, "当前金币不足，是否购买？", string.Empty, 0).SetConfirmCallbackFunc(() =>
                {
                    DTRoot.OPEN(EDTWindowType.EDL_MS_CoinStore);
                });

                break;
            //碎片不足弹出框
            case BuyResultType.brtNoEnoughPatch:

                DTRoot.ROOT.ShowMessage(EMessageBoxType.EMBT_Cancel, "当前碎片不足，是否购买？", string.Empty, 0).SetConfirmCallbackFunc(() =>
                {
                    DTRoot.OPEN(EDTWindowType.EDT_MS_Store);
                });
                break;
            //彩虹石不足弹出框
            case BuyResultType.brtNoEnoughGem:
                
                DTRoot.ROOT.ShowMessage(EMessageBoxType.EMBT_Cancel, "当前宝石不足，是否用钻石兑换？", string.Empty, 0).SetConfirmCallbackFunc(() =>
                {
                    DTRoot.OPEN(EDTWindowType.EDT_MS_Store);
                });
                break;
            //钻石不足弹出框
            case BuyResultType.brtNoEnoughDiam:


                DTRoot.ROOT.ShowMessage(EMessageBoxType.EMBT_Cancel, "当前钻石不足，是否前往充值？", string.Empty, 0).SetConfirmCallbackFunc(() =>
                {
                    DTRoot.OPEN(EDTWindowType.EDT_MS_DiamStore);
                });


                break;

        }

    }

    /// <summary>
    /// Refreshes currency, re-fetches the owned records because a purchase can create them, and
    /// schedules Updater. It dereferences mRole and mFighter and parses mFighter.id, so both must
    /// be set.
    /// </summary>
    void AfterBuy()
    {
        if(CurrencyMod != null)
        {
            CurrencyMod.CallUIModuleDo(string.Empty, (int)UIHangarData.CurrencyModType.hmtCurrencyUpdate, 0, null);
        }

        mMyRole = BBase.MY.GetMyRole (mRole.id);
        mMyFighter = BBase.MY.GetMyFighter(int.Parse(mFighter.id));

        StartCoroutine(Updater());

    }

    /// <summary>
    /// Waits 0.5 s and re-sends module data, which itself staggers plane and role by 0.2 s.
    /// Controls reopen at about 0.7 s, the same moment the role module gets its data.
    /// </summary>
    IEnumerator Updater()
    {
        yield return new WaitForSeconds(0.5f);
        UpdateWindowData();
        yield return new WaitForSeconds(0.2f);
        UpdateWindowState();
        yield return new WaitForSeconds(0.2f);
    }

    /// <summary>
    /// Logs the enum name for each listed result; brtOK and any unlisted value log nothing.
    /// </summary>
    void CheckBuyResultType(BuyResultType _BuyResult)
    {
        switch (_BuyResult)
        {
            case BuyResultType.brtNoEnoughFuel:
                Debug.Log("brtNoEnoughFuel");
                break;
            case BuyResultType.brtDataError:
                Debug.Log("brtDataError");
                break;
            case BuyResultType.brtHadLevelMax:
                Debug.Log("brtHadLevelMax");
                break;
            case BuyResultType.brtHadNotBroken:
                Debug.Log("brtHadNotBroken");
                break;
            case BuyResultType.brtHadOwned:
                Debug.Log("brtHadOwned");
                break;
            case BuyResultType.brtHadStageLevelMax:
                Debug.Log("brtHadStageLevelMax");
                break;
            case BuyResultType.brtNoEnoughCoin:
                Debug.Log("brtNoEnoughCoin");
                break;
            case BuyResultType.brtNoEnoughDiam:
                Debug.Log("brtNoEnoughDiam");
                break;
            case BuyResultType.brtNoEnoughGem:
                Debug.Log("brtNoEnoughGem");
                break;
            case BuyResultType.brtNoEnoughPatch:
                Debug.Log("brtNoEnoughPatch");
                break;
            case BuyResultType.brtNoEnoughSweepBond:
                Debug.Log("brtNoEnoughSweepBond");
                break;
            case BuyResultType.brtNoFighter:
                Debug.Log("brtNoFighter");
                break;
            case BuyResultType.brtNoRole:
                Debug.Log("brtNoRole");
                break;
        }
    }
    //飞机信息面板改变
    public void OnPlaneAttackModStand()
    {
        Debug.Log("ShowAttackMod");
    }

    /// <summary>
    /// Every panel close handler clears m_OpeningBaseUpGradeUI, while the stand handlers only log
    /// or do nothing.
    /// </summary>
    public void OnPlaneAttackModClose()
    {
         m_OpeningBaseUpGradeUI = null;
    }

    public void OnPlaneDefenseModStand()
    {
        Debug.Log("ShowDefenseMod");
    }
    public void OnPlaneDefenseModClose()
    {
        m_OpeningBaseUpGradeUI = null;
    }

    public void OnPlaneTrudgeModStand()
    {
        Debug.Log("ShowTrudgeMod");
    }

    public void OnPlaneTrudgeModClose()
    {
        m_OpeningBaseUpGradeUI = null;
    }
    public void OnPlaneBreakModStand()
    {
    }
    public void OnPlaneBreakModClose()
    {
        m_OpeningBaseUpGradeUI = null;
    }
    

    /// <summary>
    /// Same body as SellBack_SI behind a PayData signature, with _Data and _Msg ignored. On success
    /// it runs the ultra enhancement of mMyFighter and then AfterBuy.
    /// </summary>
    public void SellBack(PayData _Data, bool IsSellOK, string _Msg)
    {
        if (IsSellOK)
        {
            BuyResultType lBuyResult = BBase.MY.UpgradeCenter.UltraEnhanceFighter(mMyFighter.PlaneID);
            if (lBuyResult != BuyResultType.brtOK)
            {
                DealWithBuyResult(lBuyResult);
            }
            else
            {
                if (Mod_SE_EnhancePlane != null) ICSoundPlayer.Instance.PlaySound(Mod_SE_EnhancePlane);

                List<object> tmpMsg = new List<object>();
                tmpMsg.Add(mRole);
                tmpMsg.Add(mMyRole);
                tmpMsg.Add(mFighter);
                tmpMsg.Add(mMyFighter);

                if (ShowPlaneMod != null)
                {
                    ShowPlaneMod.CallUIModuleDo(string.Empty, (int)UIHangarData.ShowPlaneModType.hmtPlaneUltraUp, 0, tmpMsg.ToArray());
                }
            }
            AfterBuy();
        }
    }

    #endregion

    #endregion
}
