/*
 * Tower center whose Start overrides the tower mode with killing battle.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGCenter_Killing : BGCenter_Unlimited 
{
    protected override void Start ()
    {
        base.Start();
        GModeState = GameModeType.gmtKillingBattle;
    }
}
