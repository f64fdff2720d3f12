/*
 * Laser skill: when Ready with charges left, StartSkill turns off the hero's normal attacker and
 * spawns a gorge under this object with laserATT as its combat factor; after skillKeepTime a
 * coroutine ends it, restores the attacker and destroys the gorge. DestorySkillLaser ends it at
 * once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SkillLaser : PlaneSkill {

    public EffPlay Mod_EFF_Laser;
    public ICSoundEFF Mod_Sound_Laser;

    public BGorge gorge;

    public float laserATT;
    private BGorge mGorge;
    public BGSkillType SkillType = BGSkillType.stLaser;
    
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
        skillState = SkillState.Ready;
        currentCD = skillCD;
        if (!gorge)
        {
            Debug.LogError("未设置激光武器");
        }
        if(skillKeepTime == 0)
        {
            // Zero means unset, giving a 10 second laser.
            skillKeepTime = 10;
        }
    }
	
	// Update is called once per frame
	public override void Update () {
        base.Update();
        if (test)
        {
            StartSkill();
        }
	}

    public override void StartSkill()
    {
        base.StartSkill();
        if (skillCount <= 0)
            return;
        if (skillState == SkillState.Ready )
        {
            skillState = SkillState.inUse;
            skillCount--;
            Owner.GetComponentInChildren<BUAttacker>().Close();
            mGorge = Instantiate(gorge) as BGorge;
            // Parented at local zero so it moves with this skill's object.
            mGorge.transform.SetParent(transform);
            mGorge.transform.localPosition = Vector3.zero;
            mGorge.CombatFactor = laserATT;
            // The factor is set on both the gorge and its child combat component.
            mGorge.GetComponentInChildren<BGorgeCombat>().CombatFactor = laserATT;
            ICSpeaker.SOUND.PlaySound(Mod_Sound_Laser);
            StartCoroutine(LaserClose(mGorge));
            

        }
    }
    IEnumerator LaserClose(BGorge _obj)
    {
        yield return new WaitForSeconds(skillKeepTime);
        skillState = SkillState.CD;
        Owner.GetComponentInChildren<BUAttacker>().Open();
        Destroy(_obj.gameObject);
    }
	/// <summary>
	/// Sets CD and destroys the gorge, but does not stop the pending LaserClose or reopen the
	/// attacker; that coroutine still runs when its time is up.
	/// </summary>
	public void DestorySkillLaser()
	{
		skillState = SkillState.CD;
		if(mGorge!=null && mGorge.gameObject!=null)
		{
			Object.Destroy(mGorge.gameObject);
		}
	}
}
