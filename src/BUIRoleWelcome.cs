using UnityEngine;

/// <summary>
/// the left part of welcome window
/// </summary>
public class BUIRoleWelcome : NIControl
{
    /// <summary>
    /// Role shown by this part of the welcome window.
    /// </summary>
    public int RoleID = 0;
}
