/*
 * Base combat unit whose attack and maximum life are read from its BUProperty, with current HP
 * clamped to 0..MaxHP. LoadInfo writes base attack and life from the info and calls Live, which
 * clears the event delegates, reactivates the object, refills HP and assigns a fresh UNID. OnBeat
 * subtracts damage and then either kills the unit or shows throttled hit effects. Dead reports an
 * escape or a kill, fires the dead callback, clears delegates, marks the unit dead and deactivates
 * it after DelayDead. Handlers go in through the SetUnit...CallBak methods and must be registered
 * after Live, since Live and Dead both reset them.
 */
using System.Collections;
using System.Collections.Generic;
using NL;
using UnityEngine;

public class BUUnit : MonoBehaviour
{

    public bool DEBUG;

    /// <summary>
    /// Shared counter: each Live takes the current value and then increments it, so the first unit
    /// gets 0.
    /// </summary>
    public static int NOWID; //用于区分场景的唯一数值
    public int UNID;//用于区分场景的唯一数值

    public IFUnit Info;
    public BUProperty Property;
    public BKShowBloodVolume Blood;
    public Transform PlanePoint;


    public float NowATT;
    public float BodyHurt;
    public float CollisionHurt;

    public float mNowHP;
    //角色阵营
    public BUCamp.CampType Camp;
    public BUAttacker Attacker;
    public BUBody Body;

    //事件.

    public delegate void CallBackEvent(BUUnit sender);
    public delegate void CallBackCombat(BUUnit sender, BUUnit who, float _point);
    public delegate void CallBackPick(BUUnit sender, string pickID, float pickPoint);

    //杀死以后延迟销毁
    public float DelayDead = 0.0f;
    public bool IsBoss = false;

    protected CallBackEvent mOnLive;
    protected CallBackEvent mOnDead;
    protected CallBackEvent mOnKilled;
    protected CallBackEvent mOnEscape;
    protected CallBackCombat mOnHit;
    protected CallBackCombat mOnBeated;
    protected CallBackCombat mOnHeal;
    protected CallBackPick mOnDropPick;

    public string PropertyInit = string.Empty;

    [Header("被击中特效")]
    public EFF Mod_EFFHited;
    [Header("被击杀特效")]
    public EFF Mod_EFF_OnKilled;

    public EFF Mod_Beat_RedLight;
    public ICSoundEFF Mod_Sound_OnBeat;
    public ICSoundEFF Mod_Sound_OnKilled;

    public BUDeadResultType DeadResult;
    public BUPlaneState PlaneState;
    /// <summary>
    /// 改变当前血量
    /// </summary>
    public float NowHP
    {
        get { return mNowHP; }
        set
        {
            SetNowHP(value);
        }
    }
    /// <summary>
    /// 改变当前血量
    /// </summary>
    protected virtual void SetNowHP(float hp)
    {
        // E.g. with MaxHP 100, a value of 130 stores 100 and a value of -5 stores 0.
        if (hp > MaxHP)
            hp = MaxHP;
        else if (hp <= 0)
            hp = 0;
        mNowHP = hp;
    }
    /// <summary>
    /// 攻击力
    /// </summary>
    public float ATT
    {
        get { return Property[PAAnnexType.atATT]; }
    }
    /// <summary>
    /// 最大血量
    /// </summary>
    public float MaxHP
    {
        get { return Property[PAAnnexType.atLife]; }
    }

    /// <summary>
    /// 当前血量所占百分比
    /// </summary>
    public float HPPercent
    {
        // Between 0 and 1 while MaxHP is positive.
        get { return NowHP / MaxHP; }
    }

    /// <summary>
    /// 加载单位事件
    /// </summary>
    public void SetUnitEventCallBak(CallBackEvent _onDead, CallBackEvent _onEscape, CallBackEvent _onKilled)
    {
        // Handlers accumulate, and null arguments are skipped.
        if (_onDead != null) mOnDead += _onDead;
        if (_onEscape != null) mOnEscape += _onEscape;
        if (_onKilled != null) mOnKilled += _onKilled;
    }
    /// <summary>
    /// 加载战斗
    /// </summary>
    /// <param name="_onhit"></param>
    /// <param name="_onhited"></param>
    public void SetUnitCombatCallBak(CallBackCombat _onhit, CallBackCombat _onhited, CallBackCombat _onheal)
    {
        if (_onhit != null) mOnHit += _onhit;
        if (_onhited != null) mOnBeated += _onhited;
        if (_onheal != null) mOnHeal += _onheal;
    }
    public delegate void CallBackBossDead(BUUnit sender);
    protected CallBackBossDead mBossDead;
    /// <summary>
    /// BOSS死亡....
    /// </summary>
    /// <param name="__ondead"></param>
    public void SetUnitBossDeadCallBack(CallBackBossDead __ondead)
    {
        if (__ondead != null) mBossDead += __ondead;
    }
    //加载拾取进入背包事件
    public void SetUnitPickCallBak(CallBackPick _onpick)
    {
        if (_onpick != null) mOnDropPick += _onpick;
    }
    //清空单位的所有事件

    protected virtual void Clear()
    {
        // Resets every unit callback except mBossDead, which therefore survives Dead and Live.
        mOnLive = null;
        mOnDead = null;
        mOnKilled = null;
        mOnEscape = null;
        mOnHit = null;
        mOnBeated = null;
        mOnHeal = null;
        mOnDropPick = null;
        mOnBeated = null;

    }



    //==================╔╦╗╦ ╦╔╗╔╔═╗╔╦╗╦╔═╗╔╗╔  ╔╦╗╦╔═╗
    //==================╠╣ ║ ║║║║   ║ ║║ ║║║║   ║║║║ ║
    //==================╩  ╚═╝╝╚╝╚═╝ ╩ ╩╚═╝╝╚╝  ╩ ╩╚═╝
    protected void Awake()
    {

    }


    protected virtual void OnPropertyChange()
    {
        // Keeps NowATT in step with the property total whenever BUProperty reports a change.
        NowATT = ATT;
    }

    //处理拾取道具效果
    protected virtual void GetState(PAAnnexs _axes)
    {
        // The heal is a flat point plus a share of MaxHP, e.g. MaxHP 200 with Point 10 and Factor
        // 0.25 gives 60. NowHP clamps it, but mOnHeal receives the unclamped amount.
        float hpAdd = _axes[PAAnnexType.atNowLife].Point + MaxHP * _axes[PAAnnexType.atNowLife].Factor;
        NowHP += hpAdd;
        if (mOnHeal != null) mOnHeal(this, this, hpAdd);
    }

    /// <summary>
    /// 加载AI
    /// </summary>
    /// <param name="ai"></param>
    public virtual void LoadAI(string ai)
    {
        // Loading is asynchronous, and Info must already be set by LoadInfo. The AI object is
        // parented at this unit's origin and takes Info's speed, turn, face and smart values only
        // when they are positive.
        if (string.IsNullOrEmpty(ai)) return;
        BResourcesManager.GetCloneRes("AI", ai, delegate(BResourcesData _Data)
            {
                if (_Data != null)
                {

                    GameObject aimObj = _Data.GetRes<Transform>().gameObject;
                    aimObj.transform.SetParent(transform);
                    aimObj.transform.localPosition = Vector3.zero;
                    aimObj.transform.localRotation = Quaternion.identity;
                    BAI _ai = aimObj.GetComponent<BAI>();
                    if (_ai != null)
                    {
                        if (Info.speed > 0) _ai.Speed = Info.speed;
                        if (Info.turnspeed > 0) _ai.TrunSpeed = Info.turnspeed;
                        if (Info.facespeed > 0) _ai.FaceSpeed = Info.facespeed;
                        if (Info.smart > 0) _ai.AISmart = Info.smart;
                    }
                }
            });
    }

    /// <summary>
    /// 移除AI
    /// </summary>
    public virtual void RemoveAI()
    {
        // Destroys the whole GameObject of the first BAI found on this object or its children.
        BAI _ai = GetComponentInChildren<BAI>();
        if (_ai != null)
        {
            Destroy(_ai.gameObject);
        }
    }

    /// <summary>
    /// 加载信息
    /// </summary>
    /// <param name="_info"></param>
    public virtual void LoadInfo(IFUnit _info)
    {
        // A null info leaves the unit untouched and does not revive it.
        if (_info == null) return;
        Info = _info;
        // Base attack and life are plain points with factor 0; Live then refills HP from the
        // resulting MaxHP.
        Property.Base[PAAnnexType.atATT] = new PAAnnex(_info.att, 0);
        Property.Base[PAAnnexType.atLife] = new PAAnnex(_info.hp, 0);
        BodyHurt = Info.bodyhurt;
        CollisionHurt = Info.collisionhurt;
        Live();
    }

    /// <summary>
    /// 与碰撞后被激怒一次.
    /// </summary>
    /// <param name="who"></param>
    public virtual void OnHitSome(BUUnit who)
    { }

    //被怪物击中
    public virtual void OnBeat(float _dHP, BUUnit _from, Vector3 _position)
    {
        // DEBUG keeps the unit alive even at 0 HP.
        if (LoseLife(_dHP) == false && DEBUG == false)
        {
            Dead(BUDeadResultType.drtKilled);
        }
        else
        {
            ShowBeatedEFF(_position);
        }
        // After a killing blow, Dead has already run Clear, so only non-fatal hits reach
        // mOnBeated.
        if (mOnBeated != null) mOnBeated(this, _from, _dHP);
    }

    private float _RedLightTime = 0;
    public float redLightCD = 0.2f;
    private float _lastEFF;

    private void ShowBeatedEFF(Vector3 _position)
    {
        // The hit effect plays at most once per 80% of its Life, e.g. a 0.5 s effect at most every
        // 0.4 s.
        if (Mod_EFFHited != null && (Time.time - _lastEFF) > Mod_EFFHited.Life * 0.8f)//保证能够被看出来
        {
            EFF.EFFPlay(this.transform, _position, true, Mod_EFFHited);
            _lastEFF = Time.time;
        }
        if (Mod_Beat_RedLight != null)
        {
            // The red-light cooldown only counts down on hits: each hit during the cooldown
            // subtracts that frame's deltaTime and skips the flash.
            if (_RedLightTime > 0)
            {
                _RedLightTime -= Time.deltaTime;
                return;
            }
            EFF.EFFPlay(this.transform, Vector3.zero, true, Mod_Beat_RedLight);
            _RedLightTime = redLightCD;
        }
    }

    /// <summary>
    /// 损失血量
    /// </summary>
    /// <param name="_hp">失血的数量</param>
    /// <returns></returns>
    private bool LoseLife(float _hp)
    {
        NowHP -= _hp;
        // Clamping in SetNowHP makes overkill end at exactly 0, which counts as dead.
        return NowHP > 0;
    }
    /// <summary>
    /// 死亡
    /// </summary>
    public virtual void Dead()
    {
        // Without a result, the unit counts as escaped.
        Dead(BUDeadResultType.drtEscape);
    }

    /// <summary>
    /// 死亡
    /// </summary>
    public virtual void Dead(BUDeadResultType _result)
    {
        // Guard so a unit dies only once until Live resets the state.
        if (PlaneState == BUPlaneState.PSDead)
            return;
        DeadResult = _result;
        // Every result other than drtEscape is treated as a kill.
        if (DeadResult == BUDeadResultType.drtEscape)
            OnEscape();
        else
            OnKilled();
        // Callbacks fire before Clear wipes them.
        OnDead();
        Clear();
        PlaneState = BUPlaneState.PSDead;
        // The object is deactivated rather than destroyed, and Live activates it again.
        StartCoroutine(DoDelayDead());
    }

    //delay kill
    private IEnumerator DoDelayDead()
    {
        yield return new WaitForSeconds(DelayDead);
        this.gameObject.SetActive(false);
    }

    #region 属性定义

    void InitPlaneProperty()
    {
        //初始化
        Property.InitBase(PropertyInit);
        // Property changes call OnPropertyChange, which refreshes NowATT.
        Property.SetEvent(new BUProperty.BPropertyEvent(OnPropertyChange));

        NowHP = MaxHP;
        NowATT = ATT;
    }

    /// <summary>
    /// 死亡
    /// </summary>
    protected virtual void OnDead()
    {
        if (mOnDead != null) mOnDead(this);
    }

    /// <summary>
    /// 失效
    /// </summary>
    protected virtual void OnKilled()
    {
        // The kill effect and sound play before the boss and kill handlers.
        EFF.EFFPlay(transform, false, Mod_EFF_OnKilled);
        ICSpeaker.SOUND.PlaySound(Mod_Sound_OnKilled);



        if (mBossDead != null)
        {
            mBossDead(this);
        }
        if (mOnKilled != null) mOnKilled(this);
    }
    protected virtual void OnEscape()
    {
        if (mOnEscape != null) mOnEscape(this);
    }
    #endregion

    public virtual void Live()
    {
        // Clears handlers first, so anything registered before Live is dropped.
        Clear();
        this.gameObject.SetActive(true);
        PlaneState = BUPlaneState.PSLive;
        NowHP = MaxHP;
        NowATT = ATT;
        UNID = NOWID++;
        if (mOnLive != null) mOnLive(this);
    }
    void FixedUpdate()
    {
    }

    public void OnMoveStepBegin(int _step)
    {
        // Sends RequestUnitStep to the attacker and all its children; DontRequireReceiver avoids
        // errors when none of them handles it.
        Attacker.BroadcastMessage("RequestUnitStep", _step, SendMessageOptions.DontRequireReceiver);
    }
    public void OpenAttacker()
    {
        // Looks up the attacker among the children when it is not assigned, and does nothing if
        // none exists.
        if (Attacker == null)
            Attacker = GetComponentInChildren<BUAttacker>();
        if (Attacker != null)
            Attacker.Open();
    }

    public void CloseAttacker()
    {
        if (Attacker == null)
            Attacker = GetComponentInChildren<BUAttacker>();
        if (Attacker != null)
            Attacker.Close();
    }
}
