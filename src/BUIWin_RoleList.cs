/*
 * Works as a role selection window. The left and right buttons step RoleScroll.Current. When the
 * scroll reports a selection, OnRoleScrollSelected shows the role's name, level, stars and a level
 * comparison. The enhance button calls BUpgrade.RoleEnhance(0) and does nothing with the result.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BUIWin_RoleList :NIWindow
{
    public BUIScroll RoleScroll;
    public BUIRockText RoleName;
    public BUIRockText RoleLevel;
    public BUIStarShower StarShow;
    public Color ColorInfo = Color.yellow;
    public Color ColorLocked = Color.red;
    public BUIRoleAttributeCompare Attr;

    protected void OnCardShow( BUIScrollCard _card)
    {

    }
    protected void LoadCards()
    {

    }

    protected void OnButton_LeftClick(NIButton _sender)
    {
        if (RoleScroll != null)
        {
            RoleScroll.Current--;
        }    
    }

    protected void OnButton_RightClick(NIButton _sender)
    {
        if (RoleScroll != null)
        {
            RoleScroll.Current++;
        }
    }

    protected void OnButton_EnhanceClick(NIButton _sender)
    {
        if(BUpgrade.RoleEnhance(0) != 0)
        {

        }
    }

    protected void OnRoleScrollSelected(BUIScroll _sender)
    {
        int _roleid = _sender.CurrentCard.RoleID;
        int RoleLV = 0;
        if (RoleLevel != null)
        {
            BMyRole _r = BBase.MY.GetMyRole(_roleid);
            // A role missing from BBase.MY counts as locked. It gets the locked color, zero stars
            // and level 0 for the comparison.
            if (_r == null)
            {
                RoleLevel.Color = ColorLocked;
                RoleLevel.Text = "未解锁";
                StarShow.StarCount = 0;
            }
            else
            {
                RoleLV = _r.RoleLevel;
                RoleLevel.Color = ColorInfo;
                RoleLevel.Text = "等级:" + RoleLV.ToString();
                StarShow.StarCount = _r.RoleLevel;
            }
        }
        BHRole _hr = BBase.HANGAR.GetRole(_roleid);

        if (RoleName != null)
        {
            // The name copies the level label's color, so a locked role shows both texts in
            // ColorLocked.
            RoleName.Color = RoleLevel.Color;
            RoleName.Text = _hr.name;
        }

        if (Attr != null)
        {
            // The panels compare RoleLV with RoleLV+1, so a locked role compares level 0 with
            // level 1.
            Attr.ShowCompare(_roleid, RoleLV);
        }

    }


}
