/*
 * Bomb skill: when Ready with charges left, StartSkill clones the BombCtrl prefab, starts it on
 * the hero with skillKeepTime as its lifetime, plays a sound, and a coroutine switches to CD after
 * that time.
 */
using UnityEngine;
using System.Collections;

public class SkillBomb : PlaneSkill {

    public BombCtrl Mod_EFF_Bomb;
    public ICSoundEFF Mod_Sound_Bomb;

    public BGSkillType SkillType = BGSkillType.stBomb;
    
    public BUHero Owner
    {
        get
        {
            if(BBase.MY != null)
            {
                // Null when BBase.MY is not set.
                return BBase.MY.MyHero;
            }
            return null;
        }
    }
	// Use this for initialization
	void Start () {
        currentCD = skillCD;
        skillState = SkillState.Ready;
        if(!Mod_EFF_Bomb)
        {
            Debug.LogError("炸弹效果未设置");
            
        }

        // Zero means unset here, so the bomb lasts 5 seconds.
        if(skillKeepTime == 0)
        {
            skillKeepTime = 5;
        }
    }
	
	// Update is called once per frame
	public override void Update () {
        base.Update();
        // test makes it try every frame; only Ready with charges left actually fires.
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
            var Bomb = Instantiate(Mod_EFF_Bomb) as BombCtrl;
            Bomb.InitBomb(Owner, skillKeepTime);
            ICSpeaker.SOUND.PlaySound(Mod_Sound_Bomb);
            StartCoroutine(BombClose(Bomb));
            
           
        }
    }
    IEnumerator BombClose(BombCtrl _obj)
    {
        yield return new WaitForSeconds(skillKeepTime);
        // Only changes state; the bomb object itself is left alone.
        skillState = SkillState.CD;
    }

}
