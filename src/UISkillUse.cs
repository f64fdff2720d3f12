/*
 * Skill bar for the current hero. Enabling it scales the bomb, shield and laser icons up to full
 * size over IconShowSpeed, and disabling snaps them to zero. Update copies each skill's count into
 * its text, and the three use handlers start the matching skill on BGCenter.PLAYER.CurrentHero.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UISkillUse : MonoBehaviour
{
    public Transform target;

    public GameObject laser;
    public GameObject shield;
    public GameObject bomb;

    public Text bombCount;
    public Text shieldCount;
    public Text laserCount;

    public float RightLimit = 2.7f;
    public float LeftLimit = -2.5f;
    public float TopLimit = 3.5f;
    public float IconShowSpeed = 0.1f;


	void Awake () 
    {
	}

    void Start()
    {
        if (this.transform.parent != null)
            target = this.transform.parent;

        int i = 0;
        // Climbs from the parent to the root of the hierarchy, leaving target at the topmost
        // transform; i counts the levels climbed. With no parent, the climb starts from target's
        // inspector value.
        while (target.parent != null)
        {
            target = target.parent;
            i++;
        }
    }

    void OnEnable()
    {
        ShowSkillIcon();
    }

    void OnDisable()
    {
        HideSkillIcon();
    }

    // Update is called once per frame
    void Update()
    {
        // The refresh is skipped until the hero and all three skills exist, so the texts keep
        // their last values.
        if (BGCenter.PLAYER.CurrentHero == null || BGCenter.PLAYER.CurrentHero.skillBomb == null || BGCenter.PLAYER.CurrentHero.skillLaser == null || BGCenter.PLAYER.CurrentHero.skillShield == null)
            return;
        laserCount.text = "X " + BGCenter.PLAYER.CurrentHero.skillLaser.skillCount;
        shieldCount.text = "X " + BGCenter.PLAYER.CurrentHero.skillShield.skillCount;
        bombCount.text = "X " + BGCenter.PLAYER.CurrentHero.skillBomb.skillCount;
    }

    /// <summary>显示技能图标</summary>
    public void ShowSkillIcon()
    {
        bomb.transform.DOScale(new Vector3(1f, 1f, 1f), IconShowSpeed);
        shield.transform.DOScale(new Vector3(1f, 1f, 1f), IconShowSpeed);
        laser.transform.DOScale(new Vector3(1f, 1f, 1f), IconShowSpeed);
    }

    public void HideSkillIcon()
    {
        // Scale is set directly here, with no tween, so the next ShowSkillIcon grows the icons
        // from zero.
        bomb.transform.localScale = new Vector3(0f, 0f, 0f);
        shield.transform.localScale = new Vector3(0f, 0f, 0f);
        laser.transform.localScale = new Vector3(0f, 0f, 0f);
    }

    /// <summary>激光使用</summary>
    public void LaserUse()
    {
        BGCenter.PLAYER.CurrentHero.skillLaser.StartSkill();
    }

    /// <summary> 波盾使用 </summary>
    public void ShieldUse()
    {
        BGCenter.PLAYER.CurrentHero.skillShield.StartSkill();
    }


    /// <summary>  炸弹使用  </summary>
    public void BombUse()
    {
        BGCenter.PLAYER.CurrentHero.skillBomb.StartSkill();
    }
}
