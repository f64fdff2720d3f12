/*
 * Fetches the role's entries for _level and _level+1 from BBase.HANGAR and shows them side by
 * side. RoleID and NowLevel are not read here.
 */
using UnityEngine;

public class BUIRoleAttributeCompare : NIControl
{
    public int RoleID;
    public int NowLevel;
    public BUIRoleAttribute CurentLevel;
    public BUIRoleAttribute NextLevel;

    public void ShowCompare(int _roleid, int _level)
    {
        var hrl = BBase.HANGAR.GetRoleLeve(_roleid, _level);
        CurentLevel.Show(hrl, false);
        var hrl2 = BBase.HANGAR.GetRoleLeve(_roleid, _level+1);
        NextLevel.Show(hrl2, true);
    }


}
