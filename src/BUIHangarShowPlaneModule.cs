/*
 * Drives the hangar panel that shows one plane. It fills labels, rarity effects and buttons from
 * the role and fighter data it is sent, and turns button clicks into messages for its parent
 * window. InitBaseMoudle must run first, because it caches the child components that later calls
 * reach through null-checked fields. Data flows down when the window calls CallUIModuleDo with
 * hmtUpPlaneShow: UpPlaneShowMsg stores the four objects in mRole, mMyRole, mFighter and
 * mMyFighter, refreshes the view, and passes the role pair and the fighter pair on to the child
 * components. The click handlers later read those same four fields and send them back up through
 * m_ParentWindow.OnUIModuleCall, with _LParam telling the requests apart.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;
using DG.Tweening;


/// <summary>
/// 飞机展示模块
/// </summary>
public class BUIHangarShowPlaneModule : BUIBaseModule
{
    #region UI
    /// <summary>
    /// 飞机名称
    /// </summary>
    public BUIRockText PlaneName;
    /// <summary>
    /// 战力
    /// </summary>
    public Text PlaneCombatPoint;
    
    /// <summary>
    /// EFF_UI_rarity_C,B,A,S
    /// </summary>
    public GameObject[] EFFRarityArr;

    /// <summary>
    /// 高亮图片
    /// </summary>
    public GameObject HighLightGo;
    /// <summary>
    /// 高亮的flag
    /// </summary>
    public GameObject HighLightEdgeGo;

    #region Attribute
    /// <summary>
    /// 飞机属性
    /// </summary>
    private BUIHangarPlaneAttributeCom mPlaneAttributeCom;
    #endregion

    #region RankICon
    /// <summary>
    /// 图片缓存
    /// </summary>
    private Dictionary<string, UnityEngine.Sprite> mRankImgDic;
    #endregion

    #region Button
    /// <summary>
    /// 飞机突破按钮
    /// </summary>
    public Button PlaneBreakBtn;
    /// <summary>
    /// 飞机解锁按钮
    /// </summary>
    public Button PlaneUnlockBtn;
    /// <summary>
    /// 飞机解锁消息
    /// </summary>
    public Text PlaneUnlockCostTex;
    /// <summary>
    /// 飞机究极强化按钮
    /// </summary>
    public Button PlaneUltraEnhanceBtn;
    /// <summary>
    /// 飞机究极强化文本
    /// </summary>
    public Text PlaneUltraEnhanceTx;
    //出击按钮
    public Button PlaneGoFightBtn;
    #endregion

    #region FighterButton
    /// <summary>
    /// 出击Flag
    /// </summary>
    public GameObject GoFightFlagGo;

    /// <summary>
    /// Receives the GoFight trigger in OnClickGoFight; if it is left null, the click still sends
    /// its message.
    /// </summary>
    public Animator GoFightAnimator;
    #endregion

    #region Effect
    /// <summary>
    /// 解锁成功特效
    /// </summary>
    public ParticleSystem UnlockParticle;
    /// <summary>
    /// 黄色特效
    /// </summary>
    public ParticleSystem YellowParticle;
    /// <summary>
    /// 绿色粒子特效
    /// </summary>
    public ParticleSystem GreenParticle;
    /// <summary>
    /// 红色粒子特效
    /// </summary>
    public ParticleSystem RedParticle;
    /// <summary>
    /// 蓝色突破成功粒子
    /// </summary>
    public ParticleSystem BluePartcle;
    #endregion

    #region Sound
    /// <summary>
    /// 按钮按下音效
    /// </summary>
    public ICSoundEFF Mod_SE_SelectBt;
    /// <summary>
    /// 按钮点击音效
    /// </summary>
    public ICSoundEFF Mod_SE_NormalBt;
    #endregion

    #region BtnScale
    public BUIHangarScale[] EffectBtnScale;
    #endregion
    #region
    /// <summary>
    /// 特效列表
    /// </summary>
    public GameObject[] mGameEffect;
    #endregion


    #endregion

    #region Data
    /// <summary>
    /// 所有按钮界面上的飞机数值
    /// </summary>
    private List<BUIHangarFightAttributeCom> mFightAttariComList;
    /// <summary>
    /// 飞机的出击状态,锁定状态等
    /// </summary>
    private BUIHangerFightStateCom mFightStateCom;
    /// <summary>
    /// 机主的状态
    /// </summary>
    private BUIHangarHeroStateCom mHeroStateCom;
    /// <summary>
    /// 战机的怒气特效
    /// </summary>
    private BUIHangarFighterRageEffectCom mFighterRageEffectCom;

    /// <summary>
    /// 点击
    /// </summary>
    private BUIAnimColor mUpBtnClick;
    #endregion

    #region Variable
    /// <summary>
    /// Role and fighter currently shown, all four set together from the array in UpPlaneShowMsg;
    /// they stay null until that runs, and the click handlers then send nulls in their payloads.
    /// </summary>
    private BHRole mRole;
    private BMyRole mMyRole;
    private BHFighter mFighter;
    private BMyFighter mMyFighter;
    #endregion

    protected override void Awake()
    {
        base.Awake();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_ParentWindow"></param>
    /// <param name="_Data"></param>
    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, params object[] _Data)
    {
        // The base call runs first; every later use of the four component fields fetched below
        // tests them for null before calling them.
        base.InitBaseMoudle(_ParentWindow, _Data);
        mFightStateCom = this.GetComponentWithType<BUIHangerFightStateCom>();
        mHeroStateCom = this.GetComponentWithType<BUIHangarHeroStateCom>();
        mFighterRageEffectCom = this.GetComponentWithType<BUIHangarFighterRageEffectCom>();

        mPlaneAttributeCom = this.GetComponentWithType<BUIHangarPlaneAttributeCom>();
        // GetComponentsInChildren without an argument includes this object and active children
        // only, so attribute components on children that are inactive at this point are never
        // refreshed.
        BUIHangarFightAttributeCom[] mFightAttributeArr =
            this.GetComponentsInChildren<BUIHangarFightAttributeCom>();
        if (mFightAttariComList == null)
        {
            mFightAttariComList = new List<BUIHangarFightAttributeCom>();
        }
        // AddRange appends, so each call to InitBaseMoudle adds the found components again, and
        // UpPlaneShowMsg then sends each one its message once per call made.
        mFightAttariComList.AddRange(mFightAttributeArr);
    }

    /// <summary>
    /// 飞入展示 确定选中的飞机ID
    /// </summary>
    /// <param name="_CurPlaneID"></param>
    /// <param name="_OnMoveFinished"></param>
    public void LetPlaneIntro(int _CurPlaneID, UnityAction _OnMoveFinished)
    {

    }

    /// <summary>
    /// 飞机离开
    /// </summary>
    /// <param name="_OnMoveFinished"></param>
    public void LetPlaneLeave(UnityAction _OnMoveFinished)
    {

    }

    /// <summary>
    /// 机主强化按钮
    /// </summary>
    public void LockUpgradeBtns()
    {
        // Only makes the hero upgrade button non-interactive; either the component or its button
        // may be missing, and then nothing happens.
        if ((mHeroStateCom != null) && (mHeroStateCom.ShowHeroUpgradeBtn != null))
        {
            mHeroStateCom.ShowHeroUpgradeBtn.interactable = false;
        }
    }

    /// <summary>
    /// 解锁机主的操作按钮
    /// </summary>
    public void UnlockUpgradeBtns()
    {

    }

    /// <summary>
    /// 显示当前飞机消息
    /// </summary>
    public void ShowCurrentPlaneMsg()
    {
        
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseShowing()
    {
        // Closes every component in the base class's m_UIComponentList; OpenShowing reverses this
        // with OpenComponent.
        foreach (var UIComponent in m_UIComponentList)
        {
            UIComponent.CloseComponent();
        }
    }

    /// <summary>
    /// 打开界面
    /// </summary>
    public void OpenShowing()
    {
        foreach (var UIComponent in m_UIComponentList)
        {
            UIComponent.OpenComponent();
        }
    }

    #region 调用接口
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        // _HParam carries the message kind as a HangarMsgType value; the cast accepts any int, and
        // kinds not listed simply skip the switch.
        UIHangarData.HangarMsgType MsgType = (UIHangarData.HangarMsgType)_HParam;
        switch (MsgType)
        {
            case UIHangarData.HangarMsgType.hmtGoFighte:
                ShowGoFightEffect();
                break;
        }
        // Every message from a child, not just hmtGoFighte, is passed up to the window and then to
        // the base handler, in that order.
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        // Messages from the window: each known kind plays its own particle effect and, for upgrade
        // results, forwards the same arguments to mPlaneAttributeCom so its numbers refresh; the
        // base handler runs after the switch for every kind.
        UIHangarData.HangarMsgType MsgType = (UIHangarData.HangarMsgType)_HParam;
        switch (MsgType)
        {
            // 飞机升级界面跳转
            case UIHangarData.HangarMsgType.hmtUpPlaneShow:
                // hmtUpPlaneShow carries the four display objects in _Data, read by
                // UpPlaneShowMsg.
                UpPlaneShowMsg(_Data);
                break;
                // 飞机突破成功
            case UIHangarData.HangarMsgType.hmtPlaneBreakSuccess:
                // Break success and ultra enhance success both clone the blue effect through
                // CreateEff, so repeated results add separate copies instead of restarting one
                // system.
                if (BluePartcle != null)
                {
                    CreateEff(BluePartcle);
                }
                if (mPlaneAttributeCom != null)
                {
                    mPlaneAttributeCom.CallComponentDo(_Msg, _HParam, _LParam, _Data);
                }
                break;

                // 飞机解锁成功
            case UIHangarData.HangarMsgType.hmtPlaneUnlockSuccess:
                // Unlock success restarts the existing particle system rather than cloning it,
                // unlike the upgrade cases.
                if (UnlockParticle != null)
                {
                    UnlockParticle.Play();
                }
                break;
                // 飞机究极强化成功
            case UIHangarData.HangarMsgType.hmtPlaneUltraEnhanceSuccess:
                if (BluePartcle != null)
                {
                    CreateEff(BluePartcle);
                }
                if (mPlaneAttributeCom != null)
                {
                    mPlaneAttributeCom.CallComponentDo(_Msg, _HParam, _LParam, _Data);
                }
                break;
                // 设置当前出击飞机成功
                case UIHangarData.HangarMsgType.hmtFighterSelectStart:
                // A sortie change goes only to the rage effect component.
                if (mFighterRageEffectCom != null)
                {
                    mFighterRageEffectCom.CallComponentDo(_Msg, _HParam, _LParam, _Data);
                }
                break;
                // 机主解锁成功
            case UIHangarData.HangarMsgType.hmtHeroSetUnlock:
                // These kinds get no local work here; they still reach the base handler after the
                // switch.
                break;
            case UIHangarData.HangarMsgType.hmtPlaneBreak:
                break;
                // 攻强化
            case UIHangarData.HangarMsgType.hmtPlaneAttackEnhance:
                // Attack, defense and trudge enhancements clone the green, red and yellow effects
                // respectively, then refresh the attribute component.
                if (GreenParticle != null)
                {
                    CreateEff(GreenParticle);
                }
                if (mPlaneAttributeCom != null)
                {
                    mPlaneAttributeCom.CallComponentDo(_Msg, _HParam, _LParam, _Data);
                }
                break;
                // 防强化
            case UIHangarData.HangarMsgType.hmtPlaneDefenseEnhance:
                if (RedParticle != null)
                {
                    CreateEff(RedParticle);
                }
                if (mPlaneAttributeCom != null)
                {
                    mPlaneAttributeCom.CallComponentDo(_Msg, _HParam, _LParam, _Data);
                }
                break;
                // 跑强化
            case UIHangarData.HangarMsgType.hmtPlaneTrudgeEnhance:
                if (YellowParticle != null)
                {
                    CreateEff(YellowParticle);
                }
                if (mPlaneAttributeCom != null)
                {
                    mPlaneAttributeCom.CallComponentDo(_Msg, _HParam, _LParam, _Data);
                }
                break;
            case UIHangarData.HangarMsgType.hmtPlaneUltraEnhance:
                
                break;
        }
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }


    #region Button
    /// <summary>
    /// 点击破格
    /// </summary>
    public void OnClickBreak()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        // Payload order role, my-role, fighter, my-fighter matches what UpPlaneShowMsg reads from
        // _Data; any entry may be null.
        List<object> DataList = new List<object>();
        DataList.Add(mRole);
        DataList.Add(mMyRole);
        DataList.Add(mFighter);
        DataList.Add(mMyFighter);
        if (m_ParentWindow != null)
        {
            // _LParam 1 marks a break request; the unlock and ultra enhance handlers send the same
            // hmtPlaneBreak kind with 2, 5 or 3.
            m_ParentWindow.OnUIModuleCall(this, "飞机突破所需花费", (int)UIHangarData.HangarMsgType.hmtPlaneBreak, 1, DataList.ToArray());
        }
    }

    /// <summary>
    /// 解锁飞机
    /// </summary>
    public void OnClickUnlock()
    {
        // Without a fighter nothing happens, not even the click sound.
        if (mFighter == null)
        {
            return;
        }
        #region Sound
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        #endregion

        // An owned role (mMyRole set) leads to a cost request chosen by mFighter.unlocktype;
        // otherwise the player is asked whether to go unlock the role.
        if (mMyRole != null)
        {
            List<object> DataList = new List<object>();
            DataList.Add(mRole);
            DataList.Add(mMyRole);
            DataList.Add(mFighter);
            DataList.Add(mMyFighter);
            // unlocktype 0 sends _LParam 2, 99 sends 5, 1 shows the fighter's unlockdesc text, and
            // any other value does nothing after the sound.
            if (mFighter.unlocktype == 0)
            {
                if (m_ParentWindow != null)
                {
                    m_ParentWindow.OnUIModuleCall(this, "飞机解锁所需花费", (int)UIHangarData.HangarMsgType.hmtPlaneBreak, 2, DataList.ToArray());
                }
            }
            else if (mFighter.unlocktype == 99)
            {
                if (m_ParentWindow != null)
                {
                    m_ParentWindow.OnUIModuleCall(this, "飞机解锁所需花费", (int)UIHangarData.HangarMsgType.hmtPlaneBreak, 5, DataList.ToArray());
                }
            }
            else if (mFighter.unlocktype == 1)
            {
                DTRoot.ROOT.ShowMessage(mFighter.unlockdesc);
            }

        }
        else
        {
            // The confirm callback checks m_ParentWindow when it fires, not when the dialog opens,
            // and then asks for hmtChangeRoloe with no data.
            DTRoot.ROOT.ShowMessage(EMessageBoxType.EMBT_Cancel, "该角色还未解锁, 是否前往解锁", string.Empty, 0f).SetConfirmCallbackFunc(() =>
            {
                if (m_ParentWindow != null)
                {
                    m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtChangeRoloe, 0, null);
                }
            });
        }
    }

    /// <summary>
    /// 飞机究极强化
    /// </summary>
    public void OnClickUltraEnhance()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        // Same payload as OnClickBreak, sent with _LParam 3.
        List<object> DataList = new List<object>();
        DataList.Add(mRole);
        DataList.Add(mMyRole);
        DataList.Add(mFighter);
        DataList.Add(mMyFighter);
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, "飞机究极强化所需花费", (int)UIHangarData.HangarMsgType.hmtPlaneBreak, 3, DataList.ToArray());
        }
    }

    /// <summary>
    /// 出击
    /// </summary>
    public void OnClickGoFight()
    {
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        // The animator trigger fires before the window gets hmtGoFighte, which is sent with no
        // data.
        if (GoFightAnimator != null)
        {
            GoFightAnimator.SetTrigger("GoFight");
        }
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtGoFighte, 0, null);
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// 机库展示飞机
    /// </summary>
    private void UpPlaneShowMsg(object[] _Data)
    {
        // A null array leaves the shown plane and every widget as they were.
        if (_Data == null)
        {
            return;
        }
        // _Data needs at least four entries in the order role, my-role, fighter, my-fighter; as
        // turns an entry of another type into null rather than throwing.
        mRole = _Data[0] as BHRole;
        mMyRole = _Data[1] as BMyRole;
        mFighter = _Data[2] as BHFighter;
        mMyFighter = _Data[3] as BMyFighter;

        // Nothing is refreshed without a fighter, though the four fields have already been
        // overwritten.
        if (mFighter != null)
        {
            if (PlaneName != null)
            {
                PlaneName.Text = string.Format("{0}", mFighter.name);
            }
            if (mRankImgDic == null)
            {
                mRankImgDic = new Dictionary<string, Sprite>();
            }



            // Every rarity effect and both highlight objects are switched off first, so that the
            // switch below leaves only the current rank's effects on.
            if (EFFRarityArr != null)
            {
                foreach (GameObject go in EFFRarityArr)
                {
                    if (go.activeInHierarchy)
                    {
                        go.SetActive(false);
                    }
                }
            }
            if (HighLightGo != null && HighLightGo.activeInHierarchy)
            {
                HighLightGo.SetActive(false);
            }
            if (HighLightEdgeGo != null && HighLightEdgeGo.activeInHierarchy)
            {
                HighLightEdgeGo.SetActive(false);
            }
            // Rank is matched for c, b, a and s in either case, mapping to EFFRarityArr indexes 0
            // to 3, so the array needs four entries; for example rank "S" turns on index 3 and
            // both highlight objects, while any other rank string leaves all of them off.
            switch (mFighter.rank)
            {
                case "c":
                case "C":
                    if (EFFRarityArr != null && !EFFRarityArr[0].activeInHierarchy)
                    {
                        EFFRarityArr[0].SetActive(true);

                    }
                    break;
                case "b":
                case "B":
                    if (EFFRarityArr != null && !EFFRarityArr[1].activeInHierarchy)
                    {
                        EFFRarityArr[1].SetActive(true);
                    }
                    break;
                case "a":
                case "A":
                    if (EFFRarityArr != null && !EFFRarityArr[2].activeInHierarchy)
                    {
                        EFFRarityArr[2].SetActive(true);

                    }
                    break;
                case "s":
                case "S":
                    if (EFFRarityArr != null && !EFFRarityArr[3].activeInHierarchy)
                    {
                        EFFRarityArr[3].SetActive(true);
                    }
                    if (HighLightGo != null && !HighLightGo.activeInHierarchy)
                    {
                        HighLightGo.SetActive(true);
                    }
                    if (HighLightEdgeGo != null && !HighLightEdgeGo.activeInHierarchy)
                    {
                        HighLightEdgeGo.SetActive(true);
                    }
                    break;
            }
            

            // An owned fighter shows its combat point with no decimals through the "f0" format; an
            // unowned one shows an empty label.
            if (mMyFighter != null)
            {
                if (PlaneCombatPoint != null)
                {
                    PlaneCombatPoint.text = mMyFighter.FighterCombatPoint.ToString("f0");
                }
            }
            else
            {
                if (PlaneCombatPoint != null)
                {
                    PlaneCombatPoint.text = string.Empty;
                }
            }

            // 升级跳转界面
            if (mMyFighter != null)
            {

                // Reference comparison with the role's current sortie fighter: a different fighter
                // gets the go-fight button, and the current one gets the flag instead.
                if (BBase.MY.NowMyRole.NowFighter != mMyFighter)
                {
                    if (PlaneGoFightBtn != null)
                    {
                        PlaneGoFightBtn.gameObject.SetActive(true);
                    }
                    if (GoFightFlagGo != null)
                    {
                        GoFightFlagGo.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (PlaneGoFightBtn != null)
                    {
                        PlaneGoFightBtn.gameObject.SetActive(false);
                    }
                    if (GoFightFlagGo != null)
                    {
                        GoFightFlagGo.gameObject.SetActive(true);
                    }
                }

                #region Upbutton
                // Owned fighters never show the unlock button; the break button follows IsBreak(),
                // and the ultra enhance button and text are hidden once IsMax() is true.
                if (PlaneBreakBtn != null)
                {
                    PlaneBreakBtn.gameObject.SetActive(mMyFighter.IsBreak());
                }
                if (PlaneUnlockBtn != null)
                {
                    PlaneUnlockBtn.gameObject.SetActive(false);
                }
                if (PlaneUnlockCostTex != null)
                {
                    PlaneUnlockCostTex.text = string.Format("{0}", -1);
                }
                if (mMyFighter.IsMax())
                {
                    if (PlaneUltraEnhanceBtn != null)
                    {
                        PlaneUltraEnhanceBtn.gameObject.SetActive(false);
                    }
                    if (PlaneUltraEnhanceTx != null)
                    {
                        PlaneUltraEnhanceTx.gameObject.SetActive(false);
                    }
                }
                else
                {
                    if (PlaneUltraEnhanceBtn != null)
                    {
                        PlaneUltraEnhanceBtn.gameObject.SetActive(true);
                    }
                    if (PlaneUltraEnhanceTx != null)
                    {
                        PlaneUltraEnhanceTx.gameObject.SetActive(true);
                    }
                }
                #endregion
            }
            else
            {
                // Unowned fighter: break, sortie and ultra enhance controls are hidden, and the
                // unlock button shows whenever mRole is set, owned or not, so OnClickUnlock can
                // either request the cost or offer the role unlock prompt.
                if (PlaneBreakBtn != null)
                {
                    PlaneBreakBtn.gameObject.SetActive(false);
                }
                if (PlaneGoFightBtn != null)
                {
                    PlaneGoFightBtn.gameObject.SetActive(false);
                }
                if (GoFightFlagGo != null)
                {
                    GoFightFlagGo.gameObject.SetActive(false);
                }
                if (PlaneUnlockBtn != null)
                {
                    if (mRole != null)
                    {
                        // 机主解事后
                        if (mMyRole != null)
                        {
                            PlaneUnlockBtn.gameObject.SetActive(true);
                        }
                        // 机主没有解锁
                        else
                        {
                            PlaneUnlockBtn.gameObject.SetActive(true);
                        }

                    }
                    else
                    {
                        PlaneUnlockBtn.gameObject.SetActive(false);
                    }
                }
                if (PlaneUnlockCostTex != null)
                {
                    // Cost text comes from parsing mFighter.spend with ';' as separator and
                    // reading GetItemCount(100) from the resulting group.
                    PlaneUnlockCostTex.text = string.Format("{0}", BDItemGroup.CreateFromStr(mFighter.spend, ';').GetItemCount(100));
                }
                if (PlaneUltraEnhanceBtn != null)
                {
                    PlaneUltraEnhanceBtn.gameObject.SetActive(false);
                }
                if (PlaneUltraEnhanceTx != null)
                {
                    PlaneUltraEnhanceTx.gameObject.SetActive(false);
                }
            }

            // 模块交互
            List<object> RoleDataList = new List<object>();
            // Children get the role pair and the fighter pair as two-entry arrays;
            // BUIHangerFightStateCom only acts on exactly two entries, so adding items here would
            // stop its state update.
            List<object> FighterDataList = new List<object>();
            RoleDataList.Add(mRole);
            RoleDataList.Add(mMyRole);
            FighterDataList.Add(mFighter);
            FighterDataList.Add(mMyFighter);

            if (mHeroStateCom != null)
            {
                mHeroStateCom.CallComponentDo(string.Empty, (int)UIHangarData.HangarMsgType.hmtHeroState, 0, RoleDataList.ToArray());
            }
            if (mFightStateCom != null)
            {
                mFightStateCom.CallComponentDo(string.Empty, (int)UIHangarData.HangarMsgType.hmtFightedState, 0, FighterDataList.ToArray());
            }
            if (mFighterRageEffectCom != null)
            {
                mFighterRageEffectCom.CallComponentDo(string.Empty, (int)UIHangarData.HangarMsgType.hmtFighterRageEffect, 0, FighterDataList.ToArray());
            }
            if (mPlaneAttributeCom != null)
            {
                mPlaneAttributeCom.CallComponentDo(string.Empty, (int)UIHangarData.HangarMsgType.hmtPlaneAttribute, 0, FighterDataList.ToArray());
            }

            if (mFightAttariComList != null)
            {
                // Null entries, such as destroyed components, are skipped; each remaining one gets
                // its own new copy of the fighter array.
                foreach (BUIHangarFightAttributeCom mCom in mFightAttariComList)
                {
                    if (mCom == null)
                    {
                        continue;
                    }
                    mCom.CallComponentDo(string.Empty, (int)UIHangarData.HangarMsgType.hmtFightAttribute, 0, FighterDataList.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// 显示飞机出击飞机特效
    /// </summary>
    private void ShowGoFightEffect()
    {
    }

    /// <summary>
    /// 创建特效
    /// </summary>
    /// <param name="_PartSys"></param>
    private void CreateEff(ParticleSystem _PartSys)
    {
        if(_PartSys == null)
        {
            return;
        }
        // The clone is a new object each call, so effects triggered in quick succession play side
        // by side.
        ParticleSystem GoEff = (ParticleSystem)Instantiate(_PartSys);
        if (GoEff != null)
        {
            // SetParent keeps world position by default, so the local rotation, position and scale
            // are copied after it to place the clone exactly where the template sits; the clone is
            // then activated in case the template was stored inactive.
            GoEff.transform.SetParent(_PartSys.transform.parent);
            GoEff.transform.localEulerAngles = _PartSys.transform.localEulerAngles;
            GoEff.transform.localPosition = _PartSys.transform.localPosition;
            GoEff.transform.localScale = _PartSys.transform.localScale;
            if (!GoEff.gameObject.activeInHierarchy)
            {
                GoEff.gameObject.SetActive(true);
            }
        }
    }
}
