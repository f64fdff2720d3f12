/*
 * Holds a set of BUIRoleWelcome pictures. ShowWelcome has an empty body.
 */
using UnityEngine;

public class BUIWin_Welcome  : NIWindow
{
    public BUIRoleWelcome[] Pics;


    public void ShowWelcome(int _roleid)
    {

    }

}
