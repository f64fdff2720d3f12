using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// the main ui when play the game
/// </summary>
public class BUIMain : NI
{
    public NIWindow Win_Welcome;

    public NIWindow Win_ToolBar;

    public NIWindow Win_Bag;
 
    public NIWindow Win_AD;

    // model

    public NIWindow Mod_RoleList;

    public NIWindow Mod_PlaneList;

    public NIWindow Root;

    public NIMessageBox Mod_MessageBox;

    protected NIWindow mWinRoleList;
 
    // Use this for initialization
    void Start()
    {
    }

    public void ShowRoleList()
    {

    }

    /// <summary>
    /// Does nothing when no welcome window is assigned.
    /// </summary>
    public void ShowWelcome()
    {
        if (Win_Welcome != null)
        {
            Win_Welcome.Show();
        }
    }
}
