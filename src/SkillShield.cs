/*
 * Shield skill: while active it disables the hero's body collider, enables this object's circle
 * collider, spawns an effect and drives the countdown display; bullets hitting it are ended. It
 * closes after skillKeepTime through a coroutine, or early when the hero dies, which restores the
 * body collider and removes the effect.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SkillShield : PlaneSkill {

    public GameObject Mod_EFF_Shield;
    public ICSoundEFF Mod_Sound_Shield_Open;
    public ICSoundEFF Mod_Sound_Shield_Close;

    public CircleCollider2D circle;
    /// <summary>
    /// The hero body's collider, switched off while the shield is up.
    /// </summary>
    private CircleCollider2D body;
    /// <summary>
    /// Kept so a death can cancel the pending close.
    /// </summary>
    private Coroutine shieldCloseRoutine;
    private GameObject shieldEff;

    public BGSkillType SkillType = BGSkillType.stShield;
    
    public BUHero Owner
    {
        get
        {
            if(BBase.MY != null)
            {
                return BBase.MY.MyHero;
            }
            return null;
        }
    }
	// Use this for initialization
	void Start () {
        currentCD = skillCD;
        circle = GetComponent<CircleCollider2D>();
        // Needs a BUHero parent whose Body carries a CircleCollider2D.
        body = GetComponentInParent<BUHero>().Body.gameObject.GetComponent<CircleCollider2D>();
        skillState = SkillState.Ready;
        if(!Mod_EFF_Shield)
        {
            Debug.LogError( "角色护盾特效未设置" );
        }
        if(skillKeepTime==0)
        {
            skillKeepTime= 5 ;
        }
    }
	
	// Update is called once per frame
	public override void Update () {
        //发现玩家死了 护盾有BUG
        if (Owner == null) return;
        // Runs each frame while dead, but the cancel block only once, since it clears the routine
        // handle.
        if (Owner.PlaneState == BUPlaneState.PSDead)
        {
            circle.enabled = false;
            skillState = SkillState.Ready;
            if (shieldCloseRoutine != null)
            {
                StopCoroutine(shieldCloseRoutine);
                shieldCloseRoutine = null;
                body.enabled = true;
                Destroy(shieldEff);
            }
        }
        base.Update();
        if(test)
        {
            StartSkill();
        }
        // Fill is the share of time left: skillKeepTime 5 and 2 seconds in leaves nowTime 3, so
        // 0.6.
        if ( SkillShieldTimeShow.instance != null )
        {
            SkillShieldTimeShow.instance.TimeShow( nowTime / skillKeepTime );
        }
	}

    public override void StartSkill()
    {
        base.StartSkill();
        if (skillCount <= 0)
            return;
        if (skillState == SkillState.Ready )
        {
            //开启护盾后关闭碰撞体，
            body.enabled = false;
            circle.enabled = true;
            skillCount--;
            // nowTime starts full so the display begins at 1 and counts down through base Update.
            nowTime = skillKeepTime;
            skillState = SkillState.inUse;
            // The timer display grows in over 0.2 s; ShieldClose shrinks it back to zero.
            SkillShieldTimeShow.instance.transform.DOScale(new Vector3(0.6f,0.6f,0.6f), 0.2f);
            var tmpEff = Instantiate(Mod_EFF_Shield) as GameObject;
            tmpEff.transform.SetParent(transform);
            tmpEff.transform.localPosition = Vector3.zero;

            tmpEff.transform.DOScale(Vector3.one, 0.2f);
            ICSpeaker.SOUND.PlaySound(Mod_Sound_Shield_Open);
            shieldEff = tmpEff;
            shieldCloseRoutine = StartCoroutine(ShieldClose(tmpEff));
        }
    }
    IEnumerator ShieldClose(GameObject _obj)
    {
        yield return new WaitForSeconds(skillKeepTime);
        skillState = SkillState.CD;
        ICSpeaker.SOUND.PlaySound(Mod_Sound_Shield_Close);
        SkillShieldTimeShow.instance.transform.DOScale(new Vector3(0, 0, 0), 0.2f);
        circle.enabled = false;
        body.enabled = true;
        Destroy(_obj);
        // Cleared so the death handling knows no close is pending.
        shieldCloseRoutine = null;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        //护盾吸收子弹   允许友方子弹碰护盾
        var Bullet = collision.gameObject.GetComponent<BBullet>();
        if (Bullet != null)
        {
            Bullet.Dead(BB.BBDeadResult.drHited);
        }
    }
}
