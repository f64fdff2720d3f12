/*
 * Saves the owning BSaving and logs the resulting JSON text.
 */
using UnityEngine;


public class BSTTSaving : NFTest<BSaving>
{
    [HideInInspector]
    public string Text;


    protected override void DoTest()
    {



        Text = Owner.Save();
        Debug.Log(Text);
    }
}
