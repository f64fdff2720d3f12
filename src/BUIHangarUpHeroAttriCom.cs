/*
 * Fills the current-level and next-level attribute texts of a role panel. The hero module calls
 * CallComponentDo with _HParam 1 and a two-element array of the role definition and the player's
 * owned-role record. If the role is owned, it shows the owned level and that level's attack and
 * life multipliers, then looks up the row for the following level. If the role is not owned, it
 * shows level 1 and previews level 2 from the table. Whenever no next row exists, the next-level
 * texts are hidden instead of filled.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;
using UnityEngine.Events;
using NL.Core.HotUpdate;

public class BUIHangarUpHeroAttriCom : BUIBaseComponent
{
    public Text TxCurTip;

    public Text TxCurLevel;

    public Text TxCurAttAddition;

    public Text TxCurDefAddition;

    public Text TxCurTurdgeAddition;

    public Text TxNexLevel;

    public Text TxNexAttAddition;

    public Text TxNexDefAddition;

    public Text TxNexTurdgeAdditon;

    public GameObject IsMax;

    public GameObject NexPanel;

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
        // Only _HParam 1 does any work; every other value only runs the base handling above.
        switch (_HParam)
        {
            case 1:
                {
                    // _Data needs at least two elements: index 0 is the role definition and index
                    // 1 the owned record, and the as-casts give null for an element of another
                    // type.
                    BHRole tmpRole = _Data[0] as BHRole;
                    BMyRole tmpMyRole = _Data[1] as BMyRole;
                    // A null owned record selects the not-owned branch, which reads level 1 and
                    // level 2 straight from the table.
                    if (tmpMyRole != null)
                    {
                        if (TxCurLevel != null)
                        {
                            TxCurLevel.text = string.Format("LV : {0}", tmpMyRole.RoleLevel);
                        }
                        if (TxCurAttAddition != null)
                        {
                            // The stored value is a fraction scaled by 100f for display, e.g. att
                            // 0.5 shows as "50%".
                            TxCurAttAddition.text = string.Format("角色的攻击提高   {0}%", tmpMyRole.LevelInfo.att * 100f);
                        }
                        if (TxCurDefAddition != null)
                        {
                            TxCurDefAddition.text = string.Format("角色的生命提高   {0}%", tmpMyRole.LevelInfo.hp * 100f);
                        }
                        // The next row is looked up at RoleLevel + 1, e.g. level 4 asks for row 5;
                        // null means there is no further level, so the else branch hides the
                        // next-level texts.
                        BHRoleLevel tmpHRoleLevel = BBase.HANGAR.GetRoleLeve(tmpMyRole.RoleID, tmpMyRole.RoleLevel + 1);
                        if (tmpHRoleLevel != null)
                        {
                            if (TxNexLevel != null)
                            {
                                // Re-activating is needed because this component is reused across
                                // roles, and an earlier call may have hidden these texts in the
                                // else branch.
                                TxNexLevel.gameObject.SetActive(true);
                                TxNexLevel.text = string.Format("LV : {0}", tmpHRoleLevel.level);
                            }
                            if (TxNexAttAddition != null)
                            {
                                TxNexAttAddition.gameObject.SetActive(true);
                                TxNexAttAddition.text = string.Format("角色的攻击提高   {0}%", tmpHRoleLevel.att * 100f);
                            }
                            if (TxNexDefAddition != null)
                            {
                                TxNexDefAddition.gameObject.SetActive(true);
                                TxNexDefAddition.text = string.Format("角色的生命提高   {0}%", tmpHRoleLevel.hp * 100f);
                            }
                        }
                        else
                        {
                            // With no next level, the texts are only hidden and their old text is
                            // left as it was.
                            if (TxNexLevel != null)
                            {
                                TxNexLevel.gameObject.SetActive(false);
                            }
                            if (TxNexAttAddition != null)
                            {
                                TxNexAttAddition.gameObject.SetActive(false);
                            }
                            if (TxNexDefAddition != null)
                            {
                                TxNexDefAddition.gameObject.SetActive(false);
                            }
                        }
                    }
                    else
                    {
                        if (TxCurLevel != null)
                        {
                            // An unowned role is always presented as level 1.
                            TxCurLevel.text = string.Format("LV : {0}", 1);
                        }
                        if (TxCurAttAddition != null)
                        {
                            // The level-1 row is dereferenced without a null check, so tmpRole
                            // must be non-null and the table must hold a level-1 row for its id.
                            TxCurAttAddition.text = string.Format("角色的攻击提高   {0}%", BBase.HANGAR.GetRoleLeve(tmpRole.id, 1).att * 100f);
                        }
                        if (TxCurDefAddition != null)
                        {
                            TxCurDefAddition.text = string.Format("角色的生命提高   {0}%", BBase.HANGAR.GetRoleLeve(tmpRole.id, 1).hp * 100f);
                        }
                        // Level 2 is the preview for an unowned role, mirroring the RoleLevel + 1
                        // lookup in the owned branch.
                        BHRoleLevel tmpHRoleLevel = BBase.HANGAR.GetRoleLeve(tmpRole.id, 2);
                        if (tmpHRoleLevel != null)
                        {
                            if (TxNexLevel != null)
                            {
                                TxNexLevel.gameObject.SetActive(true);
                                // The literal 2 is shown here instead of the row's level field
                                // that the owned branch uses.
                                TxNexLevel.text = string.Format("LV : {0}", 2);
                            }
                            if (TxNexAttAddition != null)
                            {
                                TxNexAttAddition.gameObject.SetActive(true);
                                TxNexAttAddition.text = string.Format("角色的攻击提高   {0}%", tmpHRoleLevel.att * 100f);
                            }
                            if (TxNexDefAddition != null)
                            {
                                TxNexDefAddition.gameObject.SetActive(true);
                                TxNexDefAddition.text = string.Format("角色的生命提高   {0}%", tmpHRoleLevel.hp * 100f);
                            }
                        }
                        else
                        {
                            if (TxNexLevel != null)
                            {
                                TxNexLevel.gameObject.SetActive(false);
                            }
                            if (TxNexAttAddition != null)
                            {
                                TxNexAttAddition.gameObject.SetActive(false);
                            }
                            if (TxNexDefAddition != null)
                            {
                                TxNexDefAddition.gameObject.SetActive(false);
                            }
                        }
                    }
                }
                break;
            default:
                break;
        }
    }
}
