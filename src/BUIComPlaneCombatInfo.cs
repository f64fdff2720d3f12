/*
 * Fills a hero stat panel from a BUHero. A null hero leaves every field unchanged, and each
 * unassigned field is skipped.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIComPlaneCombatInfo : MonoBehaviour
{
    public BUIRockText Name;
    public BUIRockNum_Text ATT;
    public BUIRockNum_Text HP;
    public Text CRT;
    public Text ATTLV;
    public Text HPLV;
    public Text CRTLV;

    public void ShowHero(BUHero _hero)
    {
        if (_hero != null)
        {
            if (Name != null)
            {
                Name.Text = string.Format("{0},{1}", _hero.Info.name, _hero.LV);
            }
            if (ATT != null)
            {
                // Attack is shown times 10 and truncated, so NowATT 12.34 rolls to 123.
                ATT.Num = (int)( _hero.NowATT * 10);
            }
            if (HP != null)
            {
                HP.Num = (int)_hero.MaxHP;
            }
            if (CRT != null)
            {
                // CRTPoint is treated as a fraction, so 0.25 shows as "25%".
                CRT.text = string.Format("{0}%", _hero.CRTPoint * 100);
            }
            if (ATTLV != null)
            {
                ATTLV.text = string.Format("[{0}]", _hero.ATTLV);
            }
            if (HPLV != null)
            {
                HPLV.text = string.Format("[{0}]", _hero.LIFELV);
            }
            if (CRTLV != null)
            {
                CRTLV.text = string.Format("[{0}]", _hero.CRTLV);
            }
        }
    }
}
