/*
 * Buttons that add bomb, shield and laser skill charges. When a player exists, each handler plays
 * its sound and passes the number parsed from that skill's cost text, with the skill type, to
 * SkillCountADD. It then refreshes the three "X n" counters from the player.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISkillCountAdd : MonoBehaviour
{
    public Text bombBuyNeed,shieldBuyNeed,laserBuyNeed,bombCount,shieldCount,laserCount;

    public ICSoundEFF Mod_SoundEFF_Bomb;
    public ICSoundEFF Mod_SoundEFF_Laser;
    public ICSoundEFF Mod_SoundEFF_Shield;

	void Start () 
    {
        // The counters show X 0 until a player exists; when one does, the refresh overwrites them.
        laserCount.text = "X " + 0;
        shieldCount.text = "X " + 0;
        bombCount.text = "X " + 0;
        UIShowSkillCount();
	}

    /// <summary>  炸弹  </summary>
    public void BombCountAdd()
    {
        if (BGCenter.PLAYER != null)
        {
            ICSpeaker.SOUND.PlaySound(Mod_SoundEFF_Bomb);
            // int.Parse throws if the cost text is not a plain integer; a text of "100" passes
            // 100.
            BGCenter.PLAYER.SkillCountADD(int.Parse(bombBuyNeed.text), BGSkillType.stBomb);
            UIShowSkillCount();
        }
    }

    /// <summary>  护盾  </summary>
    public void ShieldCountAdd()
    {
        if (BGCenter.PLAYER != null)
        {
            ICSpeaker.SOUND.PlaySound(Mod_SoundEFF_Shield);
            BGCenter.PLAYER.SkillCountADD(int.Parse(shieldBuyNeed.text), BGSkillType.stShield);
            UIShowSkillCount();
        }
    }

    /// <summary>  激光  </summary>
    public void LaserCountAdd()
    {
        if (BGCenter.PLAYER != null)
        {
            ICSpeaker.SOUND.PlaySound(Mod_SoundEFF_Laser);
            BGCenter.PLAYER.SkillCountADD(int.Parse(laserBuyNeed.text), BGSkillType.stLaser);
            UIShowSkillCount();
        }
    }

    private void UIShowSkillCount()
    {
        if (BGCenter.PLAYER != null)
        {
            // The counters read the player's totals, not this component's own state.
            laserCount.text = "X " + BGCenter.PLAYER.SkillLaserCount;
            shieldCount.text = "X " + BGCenter.PLAYER.SkillShieldCount;
            bombCount.text = "X " + BGCenter.PLAYER.SkillBombCount;
        }
    }
}
