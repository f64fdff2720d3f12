/*
 * Keeps the player's bought skill counts and drives the hero's entry into and exit from a fight.
 * Registry sets CurrentHero, which the fight coroutines, SetHeroSkillCount and RecordSkillCount
 * all work on. One path for the counts is: InitSkillCount loads them from BBase.MY.RecordSkill,
 * SkillCountADD raises them as skills are bought, SetHeroSkillCount copies them onto the hero's
 * skill components, and RecordSkillCount copies the hero's values back into the record. Fight can
 * animate the hero up from FightAt, then hands movement to BGTouchMove and opens the attacker.
 * FightOver removes touch control, closes the attacker and flies the hero off screen with optional
 * win effects.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using NL.Message;

public class BGPlayer : MonoBehaviour
{
    /// <summary>
    /// Set by Registry. FightRunner, OverRunner and RecordSkillCount use it without a null check,
    /// so Registry must run before Fight, FightOver or RecordSkillCount.
    /// </summary>
    public BUHero CurrentHero;
    /// <summary>
    /// Start falls back to this object's transform when unset. Its position is where the entry
    /// tween starts, and its localScale is the scale the hero tweens to.
    /// </summary>
    public Transform FightAt;
    /// <summary>
    /// MoveSpeed and AviableArea are passed to BGTouchMove.AddFocus on every Fight.
    /// </summary>
    public float MoveSpeed = 999;
    /// <summary>
    /// Fraction of the viewport, centred, that the hero may be dragged in. For example, 0.9 gives
    /// viewport bounds from 0.05 to 0.95 on both axes.
    /// </summary>
    public float AviableArea = 0.9f;
    /// <summary>
    /// World units the hero rises above FightAt during the entry animation.
    /// </summary>
    public float FightOnDist = 1.0f;
    /// <summary>
    /// Seconds used for both entry tweens and for the wait before touch control starts.
    /// </summary>
    public float StarterDuration = 0.5f;
    /// <summary>
    /// Cleared after the first entry animation, so later Fight calls skip it until something sets
    /// it true again.
    /// </summary>
    public bool ResetPlayerPos = true;

    /// <summary>
    /// When false, the attacker stays closed after Fight.
    /// </summary>
    public bool AttackerOpen = true;

    /// <summary>
    /// Any non-empty value skips the entry animation in FightRunner.
    /// </summary>
    public string AIPlayerEnter;
    public string AIPlayerExit;
    /// <summary>
    /// These counts stay on this component; SkillCountADD changes them but does not store them.
    /// </summary>
    private int mSkillBombCount;
    private int mSkillLaserCount;
    private int mSkillShieldCount;

    /// <summary>
    /// Hold the trail and speed-line effects that OverRunner starts when the hero leaves after a
    /// win.
    /// </summary>
    private EFF mFF_GameWinTailing;
    private EFF mFF_GameWinSpeedLine;

    public int SkillBombCount
    {
        get { return mSkillBombCount; }
        set { mSkillBombCount = value; }
    }

    public int SkillLaserCount
    {
        get { return mSkillLaserCount; }
        set { mSkillLaserCount = value; }
    }

    public int SkillShieldCount
    {
        get { return mSkillShieldCount; }
        set { mSkillShieldCount = value; }
    }

    /// <summary>
    /// 购买技能的个数加1
    /// </summary>
    /// <param name="_NeedMoney"></param>
    /// <param name="_SkillType"></param>
    public void SkillCountADD(int _NeedMoney, BGSkillType _SkillType)
    {
        // Payment is taken from item 100 in the bag. If the bag check fails, the method returns
        // before anything is spent or counted.
        if (!BBase.MY.MyBag.IsEnough(100, _NeedMoney))
        {
            return;
        }
        BBase.MY.MyBag.UseItem(100, _NeedMoney);

        // The payment is saved, but the raised count is not. It reaches BBase.MY.RecordSkill only
        // after SetHeroSkillCount and then RecordSkillCount.
        BBase.MY.Save();

        // A skill type not listed here still spends the money but adds no count.
        switch (_SkillType)
        {
            case BGSkillType.stBomb:
                SkillBombCount++;
                break;
            case BGSkillType.stLaser:
                SkillLaserCount++;
                break;
            case BGSkillType.stShield:
                SkillShieldCount++;
                break;
        }
    }

    /// <summary>
    /// Copies the bought counts onto the hero's three skill components. A missing skill is logged
    /// and skipped, and with no hero nothing happens.
    /// </summary>
    public void SetHeroSkillCount()
    {
        if (CurrentHero == null)
        {
            return;
        }

        if (CurrentHero.skillBomb != null)
        {
            CurrentHero.skillBomb.skillCount = SkillBombCount;
        }
        else
        {
            Debug.Log("未设置技能");
        }

        if (CurrentHero.skillLaser)
        {
            CurrentHero.skillLaser.skillCount = SkillLaserCount;
        }
        else
        {
            Debug.Log("未设置技能");
        }

        if (CurrentHero.skillShield)
        {
            CurrentHero.skillShield.skillCount = SkillShieldCount;
        }
        else
        {
            Debug.Log("未设置技能");
        }
    }

    /// <summary>
    /// Stores the hero's current counts, not this component's fields, so changes made on the hero
    /// since SetHeroSkillCount are what get recorded. It needs the hero and all three skills set,
    /// and it does not call Save.
    /// </summary>
    public void RecordSkillCount()
    {
        BBase.MY.RecordSkill.BombSkillCount = CurrentHero.skillBomb.skillCount;
        BBase.MY.RecordSkill.LaserSkillCount = CurrentHero.skillLaser.skillCount;
        BBase.MY.RecordSkill.ShieldSkillCount = CurrentHero.skillShield.skillCount;
    }

    /// <summary>
    /// Overwrites any counts bought since the last load with the recorded values.
    /// </summary>
    public void InitSkillCount()
    {
        SkillBombCount = BBase.MY.RecordSkill.BombSkillCount;
        SkillLaserCount = BBase.MY.RecordSkill.LaserSkillCount;
        SkillShieldCount = BBase.MY.RecordSkill.ShieldSkillCount;
    }

    void Start()
    {
        if (FightAt == null)
            FightAt = transform;
    }

    public void Registry(BUHero _who)
    {
        CurrentHero = _who;
    }

    public void Fight()
    {
        StartCoroutine(FightRunner());
    }

    IEnumerator FightRunner()
    {
        // The entry animation runs only for a non-AI entry, and only while ResetPlayerPos is still
        // true.
        if ( string.IsNullOrEmpty( AIPlayerEnter ) && ResetPlayerPos )
        {
            ResetPlayerPos = false;
            // Kills running tweens without completing them, so an earlier move does not fight the
            // new entry tweens.
            CurrentHero.transform.DOKill(false);
            CurrentHero.PlayHeroIntroSound();
            // Snaps the hero to FightAt, then tweens it up by FightOnDist. For example, FightAt at
            // (0,-4,0) with FightOnDist 1 ends at (0,-3,0) after 0.5 s.
            CurrentHero.transform.position = FightAt.position;
            CurrentHero.transform.DOMove(FightAt.position + Vector3.up * FightOnDist, StarterDuration).SetEase(Ease.Linear);
            CurrentHero.transform.DOScale(FightAt.localScale, StarterDuration).SetEase(Ease.Linear);
            // Waiting the full duration keeps touch control from starting while the entry tween
            // still moves the hero.
            yield return new WaitForSeconds(StarterDuration);
        }
        // The attacker is closed while touch control is attached and reopened only when
        // AttackerOpen is true.
        CurrentHero.Attacker.Close();
        // AddFocus reuses an existing BGTouchMove on the hero instead of adding a second one.
        BGTouchMove.AddFocus(CurrentHero.gameObject, MoveSpeed, AviableArea);
        if (AttackerOpen)
            CurrentHero.Attacker.Open();
    }

    public void FightOver()
    {
        StartCoroutine(OverRunner());
    }

    IEnumerator OverRunner()
    {
        // Touch control is removed first so the player cannot drag the hero during the exit
        // tweens.
        BGTouchMove.RemoveFocus(CurrentHero.gameObject);
        // A one-second pause happens only when Close returns true.
        if (CurrentHero.Attacker.Close())
            yield return new WaitForSeconds(1);



        // The hero drops 2 units in 0.5 s, then rises 15 units. SetSpeedBased turns 10 into units
        // per second, so the rise lasts 1.5 s with InQuart easing.
        CurrentHero.transform.DOMove(new Vector3(CurrentHero.transform.position.x, CurrentHero.transform.position.y - 2f, CurrentHero.transform.position.z), 0.5f).SetEase(Ease.Linear)
            .OnComplete(()=> {
                CurrentHero.PlayHeroExitSound();
                CurrentHero.transform.DOMove(new Vector3(CurrentHero.transform.position.x, CurrentHero.transform.position.y + 15f, CurrentHero.transform.position.z), 10f)
                .SetSpeedBased().SetEase(Ease.InQuart);

                // Effects are attached to the hero's transform only when the hero has the matching
                // prefab.
                if (CurrentHero.Mod_EFF_GameWinTailing != null)
                {
                    mFF_GameWinTailing = EFF.EFFPlay(CurrentHero.transform, true, CurrentHero.Mod_EFF_GameWinTailing);
                }
                if (CurrentHero.Mod_EFF_GameWinSpeedLine != null)
                {
                    mFF_GameWinSpeedLine = EFF.EFFPlay(CurrentHero.transform, true, CurrentHero.Mod_EFF_GameWinSpeedLine);
                }
            });

        // Yields one frame; the coroutine ends while the exit tweens are still running.
        yield return 1;
    }
}
