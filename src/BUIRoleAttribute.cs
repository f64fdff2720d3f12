/*
 * Fills the level, attack and HP texts from a BHRoleLevel. Null info shows "LV" and zeros.
 * Otherwise _next picks the next-level or current-level label. Attack and HP are shown times 100
 * with no decimals, so att 1.5 shows as "150".
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIRoleAttribute : NIControl
{
    public Text Level;
    public Text ATT;
    public Text HP;

    public void Show(BHRoleLevel Info, bool _next)
    {
        if (Info == null)
        {
            Level.text = string.Format("LV  ");
            ATT.text = string.Format("{0:D}", 0);
            HP.text = string.Format("{0:D}", 0);
        }
        else
        {
            if (_next)
            {
                Level.text = string.Format("下一等级：{0}", Info.level);
            }
            else
            {
                Level.text = string.Format("目前等级：{0}", Info.level);
            }
            
            ATT.text = string.Format("{0:F0}", Info.att * 100);
            HP.text = string.Format("{0:F0}", Info.hp * 100);
        }
        
    }
}
