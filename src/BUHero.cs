/*
 * Player hero plane that adds an energy gauge and a full-power state on top of the shared unit and
 * plane logic. Energy rises when the hero hits enemies or picks up items, and it drains every
 * physics step. SetEP clamps energy, reports the percentage and flips IsPowerMax at 100% and below
 * 5%, which adds or removes an attack bonus, toggles the rage animation and reopens all attack
 * points. Create loads the prefab asynchronously, runs LoadInfo and then SetOwner to stack the
 * owner's fighter, level and upgrade values into Property, and passes the ready hero to a
 * callback. UI code subscribes through the CALLBACK_ fields, and OnDestroy empties the HP, EP and
 * state ones.
 */
using System.Collections.Generic;
using NL;
using UnityEngine;

[AddComponentMenu("BackCom/Unit/ BUHero")]
public class BUHero : BUPlane
{
    /// <summary>
    /// Set in Start and again on every Live, so it points at the hero that last started or was
    /// revived.
    /// </summary>
    public static BUHero CURRENT;
    //----------------------------------------------------------------------
    public BMyFighter Owner;
    //----------------------------------------------------------------------
    //FULL POWERS
    public SkillBomb skillBomb;
    public SkillLaser skillLaser;
    public SkillShield skillShield;
    public SkillShieldTimePos shieldTimePos;
    /// <summary>
    /// Recomputed in SetOwner as the sum of the base energy point and the owner's energy point.
    /// </summary>
    public float MaxEP = 100f;
    public float mNowEP;
    /// <summary>
    /// Both drain rates are per second and are scaled by Time.fixedDeltaTime in FixedUpdate;
    /// powerReduceEP applies while in the full-power state.
    /// </summary>
    public float normalReduceEP = 5f; //普通状态下的下降
    public float powerReduceEP = 10f; //全力状态下的下降
    //----------------------------------------------------------------------
    public float EPAdd;//杀死怪物后增加的能量
    [HideInInspector]
    public bool mIsPowerMax;
    //改变血量的事件
    public System.Action<float> CALLBACK_onChangeHP;
    /// <summary>
    /// Gets EPPercent after every energy write, including the per-step drain, so it fires every
    /// physics step.
    /// </summary>
    public System.Action<float> CALLBACK_onChangeEP;
    /// <summary>
    /// Fired by PowerNormal when full power ends and again by Dead.
    /// </summary>
    public System.Action CALLBACK_onChangeStateNormal;
    public System.Action CALLBACK_onChangeStatePower;
    /// <summary>
    /// Gets the hero position and the item count when an item with ID 1 is picked up.
    /// </summary>
    public System.Action<Vector3, int> CALLBACK_onEatStar;
    //----SOUND&EFF----
    public ICSoundEFF Mod_SE_HeroLiveSound;
    public float InSceneSoundTime;
    public Animator FighterAnimator;
    public EFF Mod_EFF_PowerMax;
    protected EFF mEFF_PowerMax;
    public EFF Mod_EFF_GameWinTailing;
    public EFF Mod_EFF_GameWinSpeedLine;
    public Transform GameWinTrans;
    public ICSoundEFF Mod_Sound_PowerMax;
    public ICSoundEFF Mod_SE_HeroIntroSound;
    public ICSoundEFF Mod_SE_HeroExitSound;
    public ICSoundEFF Mod_Sound_Danger;
    /// <summary>
    /// Property handle of the full-power attack bonus, 0 when none is applied, so PowerNormal knows
    /// what to remove.
    /// </summary>
    private int mCRTAnnexID;


    /// <summary>
    /// 满状态.....
    /// </summary>
    public bool IsPowerMax
    {
        get { return mIsPowerMax; }
        set
        {
            // Only real transitions go past here, so PowerMax and PowerNormal run once per change
            // even though SetEP assigns this on every write at or above 100% or below 5%.
            if (mIsPowerMax == value) return;
            mIsPowerMax = value;
            if (mIsPowerMax)
                PowerMax();
            else
                PowerNormal();
            //-------☆特殊☆--------
            if (BGCenter.CENTER != null)
                BGCenter.CENTER.GameCRT = mIsPowerMax;
        }
    }

    //判断是否处于危险状态
    public bool IsDanger { get { return HPPercent < 0.1f; } }

    /// <summary>
    /// 当前能量
    /// </summary>
    public float NowEP
    {
        get { return mNowEP; }
        set
        {
            SetEP(value);
        }
    }

    /// <summary>
    /// Clamps to the 0..MaxEP range before storing, e.g. MaxEP 100 with 130 stores 100, then
    /// notifies listeners with the percentage.
    /// </summary>
    private void SetEP(float _ep)
    {
        if (_ep > MaxEP)
            _ep = MaxEP;
        else if (_ep < 0)
            _ep = 0;
        mNowEP = _ep;
        if (CALLBACK_onChangeEP != null)
            CALLBACK_onChangeEP(EPPercent);
        // Hysteresis: full power starts at 100% and ends only below 5%. With MaxEP 100 and
        // powerReduceEP 10, pure drain from full keeps it on for about 9.5 seconds (95 / 10).
        if (EPPercent >= 1)
            IsPowerMax = true;
        else if (EPPercent < 0.05f)
            IsPowerMax = false;
    }

    /// <summary>
    /// 当前能量所占百分比
    /// </summary>
    public float EPPercent
    {
        get { return mNowEP / MaxEP; }
    }

    /// <summary>
    /// Critical bonus as a fraction, e.g. a point of 20 gives 0.2; 0 without an owner or critical
    /// info.
    /// </summary>
    public float CRTPoint { get { if (Owner != null && Owner.CRTInfo != null) return Owner.CRTInfo.point * 0.01f; return 0; } }
    /// <summary>
    /// Without an owner each level falls back to 1.
    /// </summary>
    public int ATTLV { get { if (Owner != null) return Owner.LV_ATT; return 1; } }
    public int LIFELV { get { if (Owner != null) return Owner.LV_HP; return 1; } }
    public int CRTLV { get { if (Owner != null) return Owner.LV_CRT; return 1; } }

    /// <summary>
    /// 玩家等级
    /// </summary>
    public int LV
    {
        // Highest of the three upgrade levels, e.g. ATT 3, HP 5 and CRT 2 give 5.
        get { return Mathf.Max(LIFELV, Mathf.Max(CRTLV,ATTLV)); }
    }
    /// <summary>
    /// 能量直接满格
    /// </summary>
    public void SetPowerFull()
    {
        NowEP = MaxEP;
    }

    /// <summary>
    /// Same clamping as BUUnit.SetNowHP plus the HP callback with HPPercent; damage through
    /// LoseLife and healing through GetState both land here.
    /// </summary>
    protected override void SetNowHP(float hp)
    {
        if (hp > MaxHP)
            hp = MaxHP;
        else if (hp <= 0)
            hp = 0;
        mNowHP = hp;
        if (CALLBACK_onChangeHP != null)
            CALLBACK_onChangeHP(HPPercent);
    }

    void Start()
    {
        skillBomb = GetComponentInChildren<SkillBomb>();
        skillLaser = GetComponentInChildren<SkillLaser>();
        skillShield = GetComponentInChildren<SkillShield>();
        shieldTimePos = GetComponentInChildren<SkillShieldTimePos>();
        CURRENT = this;
    }
    /// <summary>
    /// 清空当前所有的事件
    /// </summary>
    private void ClearAction()
    {
        // Subtracting a delegate from itself removes its whole invocation list at once and leaves
        // null, so the loop ends after one pass.
        while (CALLBACK_onChangeHP != null)
            CALLBACK_onChangeHP -= CALLBACK_onChangeHP;
        if (CALLBACK_onChangeEP != null)
        {
            // Removes each subscriber from a snapshot of the invocation list.
            System.Delegate[] DelegatesArr = CALLBACK_onChangeEP.GetInvocationList();
            for (int i = 0; i < DelegatesArr.Length; i++)
            {
                CALLBACK_onChangeEP -= DelegatesArr[i] as System.Action<float>;
            }
        }
        while (CALLBACK_onChangeStateNormal != null)
            CALLBACK_onChangeStateNormal -= CALLBACK_onChangeStateNormal;
        if (CALLBACK_onChangeStatePower != null)
        {
            System.Delegate[] DelegatesArr = CALLBACK_onChangeStatePower.GetInvocationList();
            for (int i = 0; i < DelegatesArr.Length; i++)
            {
                CALLBACK_onChangeStatePower -= DelegatesArr[i] as System.Action;
            }
        }
    }

    void OnDestroy()
    {
        this.ClearAction();
    }

    /// <summary>
    /// EPAdd is set before the base chain, which sets base attack and life, loads the plane's
    /// attack points and calls Live.
    /// </summary>
    public override void LoadInfo(IFUnit _info)
    {
        EPAdd = _info.epadd;
        base.LoadInfo(_info);
    }

    /// <summary>
    /// 属性加载！！
    /// </summary>
    public void SetOwner(BMyFighter _owner)
    {
        // Owner must be non-null because its fighter, level and critical data are read directly;
        // Create only calls this when an owner is given.
        Owner = _owner;

        Property.Base[PAAnnexType.atEnegy] = PAAnnex.NewPoint(Owner.PFighterInfo.ep);

        // Bundle of owner bonuses: attack and life as factors from the player's level info, energy
        // as a flat point from the critical data.
        PAAnnexs _hero = new PAAnnexs();
        _hero[PAAnnexType.atATT] = PAAnnex.NewFactor(Owner.Owner.LevelInfo.att);
        _hero[PAAnnexType.atLife] = PAAnnex.NewFactor(Owner.Owner.LevelInfo.hp);
        _hero[PAAnnexType.atEnegy] = PAAnnex.NewPoint(Owner.CRTInfo.ep);

        //装入飞机基础属性
        LoadAP(Owner.ATTInfo.ap1);
        LoadAP(Owner.ATTInfo.ap2);
        LoadAP(Owner.ATTInfo.ap3);
        LoadAP(Owner.ATTInfo.ap4);
        // The cp slots go through the same parser as the ap slots, and each entry fills the attack
        // point that its key selects.
        LoadAP(Owner.ATTInfo.cp1);
        LoadAP(Owner.ATTInfo.cp2);
        LoadAP(Owner.ATTInfo.cp3);
        LoadAP(Owner.ATTInfo.cp4);


        // Both annexes are plain points with factor 0, so their implicit float values just add,
        // e.g. 100 + 20 gives MaxEP 120.
        MaxEP = Property.Base[PAAnnexType.atEnegy] + _hero[PAAnnexType.atEnegy];

        //玩家信息属性
        if (mRoleBuffID > 0) Property.Remove(mRoleBuffID);
        // Removing the earlier handle first keeps repeated SetOwner calls from stacking the same
        // bonuses; the attack and life upgrades below follow the same pattern.
        mRoleBuffID = Property.Add(_hero);
        //功能技术－0级
        if (mATTEnhID > 0) Property.Remove(mATTEnhID);
        mATTEnhID = Property.Add(PAAnnexType.atATT, Owner.ATTInfo.point, 0);
        if (mLifeEnhID > 0) Property.Remove(mLifeEnhID);
        mLifeEnhID = Property.Add(PAAnnexType.atLife, Owner.HPInfo.point, 0);

        // Refills life from the updated properties, after Live inside LoadInfo had used the values
        // without owner bonuses.
        NowHP = Property[PAAnnexType.atLife];
        NowATT = ATT;
    }
    /// <summary>
    /// Property handles from the last SetOwner, 0 before the first.
    /// </summary>
    protected int mRoleBuffID;
    protected int mATTEnhID;
    protected int mLifeEnhID;

    /// <summary>
    /// 处理关卡掉落
    /// </summary>
    /// <param name="_item"></param>
    public void OnLevelDropEat(BDItemData _item)
    {
        if (mOnDropPick != null)
            mOnDropPick(this, _item.ID.ToString(), _item.Count);
        //-----------☆ 当前是吃金币又弄了金币特效
        if (_item.ID == 1 && CALLBACK_onEatStar != null)
            CALLBACK_onEatStar(transform.position, _item.Count);
        // The item's state string drives instant healing and energy through GetState, and its
        // property string and life become a timed buff.
        PAAnnexs _ax = new PAAnnexs(_item.Info.state);
        GetState(_ax);
        BUBuffEx.AddBuff(this, _item.Info.property, _item.Info.life);
    }
    //处理拾取道具效果
    protected override void GetState(PAAnnexs _axes)
    {
        base.GetState(_axes);
        // Energy gain is a flat point plus a share of MaxEP, e.g. Point 10 and Factor 0.2 with
        // MaxEP 100 give 30; SetEP clamps the result.
        float epAdd = _axes[PAAnnexType.atNowEnegy].Point + MaxEP * _axes[PAAnnexType.atNowEnegy].Factor;
        NowEP += epAdd;
    }

    public override void OnHitSome(BUUnit who)
    {
        base.OnHitSome(who);
        // Exact type match, so subclasses of BUEnemy give no energy here.
        if (typeof(BUEnemy) == who.GetType())
        {
            // Every hit pays EPAdd, and if the hit left the enemy dead, its DeadEP is added on
            // top.
            NowEP += EPAdd;
            if (who.PlaneState == BUPlaneState.PSDead)
                NowEP += (who as BUEnemy).DeadEP;
        }
    }

    void FixedUpdate()
    {
        // At a 0.02 s step, a rate of 10 per second removes 0.2 per step; pressing C fills the
        // gauge.
        float rdep = normalReduceEP;
        if (mIsPowerMax)
            rdep = powerReduceEP;
        NowEP -= rdep * Time.fixedDeltaTime;
        if (Input.GetKeyDown(KeyCode.C))
            SetPowerFull();
    }

    /// <summary>
    /// Runs the base reset, then plays the entry sound after InSceneSoundTime seconds when one is
    /// set.
    /// </summary>
    public override void Live()
    {
        base.Live();
        if (Mod_SE_HeroLiveSound)
            StartCoroutine(DelayPlaySound());

        CURRENT = this;
    }
    private System.Collections.IEnumerator DelayPlaySound()
    {
        yield return new WaitForSeconds(InSceneSoundTime);
        ICSpeaker.SOUND.PlaySound(Mod_SE_HeroLiveSound);
    }

    //回到普通状态
    void PowerNormal()
    {
        //回原武器攻击力
        if (mCRTAnnexID > 0) 
            Property.Remove(mCRTAnnexID);
        mCRTAnnexID = 0;

        //如果激光还和武器融合状态
        if (skillLaser.skillState == PlaneSkill.SkillState.inUse) return;

        // While the laser skill is in use the method returns before this point, so the bonus is
        // gone but the animation, attack points and callback keep their state.
        if (FighterAnimator != null)
            FighterAnimator.SetBool("FighterRage", false);

        Attacker.Close("ALL");
        Attacker.Open("ALL");
        if (CALLBACK_onChangeStateNormal != null)
            CALLBACK_onChangeStateNormal();
    }

    /// <summary>
    /// 变为全力状态
    /// </summary>
    void PowerMax()
    {
        //如果激光还和武器融合状态
        if (skillLaser.skillState == PlaneSkill.SkillState.inUse) return;
        //增加攻击力
        if (Owner != null && Owner.CRTInfo != null)
        {
            mCRTAnnexID = Property.Add(PAAnnexType.atATT, 0, Owner.CRTInfo.point * 0.01f);
        }

        // If the laser was in use, the method returned above with IsPowerMax already true, so that
        // full-power state carries no bonus and no rage visuals.
        if (FighterAnimator != null)
            FighterAnimator.SetBool("FighterRage", true);


        Attacker.Close("ALL");
        Attacker.Open("ALL");
        ICSpeaker.SOUND.PlaySound(Mod_Sound_PowerMax);
        if (CALLBACK_onChangeStatePower != null)
            CALLBACK_onChangeStatePower();
    }

    public override void OnBeat(float _dHP, BUUnit _from, UnityEngine.Vector3 _position)
    {
        // The base applies the damage and may kill the hero; the red flash and score update follow
        // on every hit.
        base.OnBeat(_dHP, _from, _position);

        if (BGCenter.CENTER != null)
        {
            if(BGCenter.RedBox != null)
            {
                BGCenter.RedBox.ChangeColor();
            }
        }
        //写了一个分数的类
        if (BDScore.instance != null)
        {
            // Lost HP is truncated to an int, e.g. 12.7 reports 12.
            BDScore.instance.SetLosehp((int)_dHP);
        }
    }


    public static Transform mRoot;
    public static Transform Root
    {
        get
        {
            if (mRoot == null)
            {
                // Holder for spawned heroes, created at the origin on first use; Unity's null
                // check creates it again after it is destroyed.
                mRoot = new GameObject("[HEROROOT]") { transform = { position = Vector3.zero } }.transform;
            }
            return mRoot;
        }
    }

    public static void Create(string _ID, BMyFighter _my, CreatHeroCallFunc _CallFuc, BUHero _NowHero)
    {
        // Unknown IDs return without ever calling _CallFuc.
        BHFighter _Info = BBase.HANGAR.GetPlane(_ID);
        if (_Info == null) return;
        GameObject _ob = null;
        BUHero _modHero = null;
        // Loading is asynchronous, so the hero only reaches the caller through _CallFuc.
        BResourcesManager.GetCloneRes("Hero", _Info.res, delegate(BResourcesData _Data)
            {
                if (_Data != null)
                {
                    _ob = _Data.GetRes<Transform>().gameObject;
                    _modHero = _ob.GetComponent<BUHero>();
                    _modHero.transform.SetParent(Root);
                    // Parked at local 999 on each axis until the caller places it.
                    _modHero.transform.localPosition = Vector3.one * 999f;
                    _modHero.transform.localRotation = Quaternion.identity;
                    _modHero.transform.localScale = Vector3.one;
                    // LoadInfo runs Live with base values; SetOwner then stacks the owner bonuses
                    // and refills HP on top of them.
                    _modHero.LoadInfo(_Info);
                    if (_my != null) _modHero.SetOwner(_my);
                    // All attack points start closed, so the hero does not fire until something
                    // opens them.
                    _modHero.Attacker.Close("ALL");
                    if (_modHero != null)
                    {
                        _CallFuc(_modHero);
                        _NowHero = _modHero;
                    }
                }
            }
            );
    }
    public void PlayHeroIntroSound()
    {
        if (Mod_SE_HeroIntroSound != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_HeroIntroSound);
        }

    }
    public void PlayHeroExitSound()
    {
        if (Mod_SE_HeroExitSound != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_HeroExitSound);
        }
    }

    /// <summary>
    /// The base calls the virtual Dead(drtEscape), which lands in the override below, so an escape
    /// also runs the laser and effect cleanup.
    /// </summary>
    public override void Dead()
    {
        base.Dead();
    }

    public override void Dead(BUDeadResultType _result)
    {
        base.Dead(_result);
        // The base Clear does not touch the CALLBACK_ fields, so the normal-state callback below
        // still fires.
        if (skillLaser != null) skillLaser.DestorySkillLaser();
        if (mEFF_PowerMax != null) mEFF_PowerMax.Dead();

        if (CALLBACK_onChangeStateNormal != null)
            CALLBACK_onChangeStateNormal();
    }
}
