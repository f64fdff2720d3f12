/*
 * Victory window: each enable shows three stars, Start plays the rank sound three times one second
 * apart through an Invoke chain, and the hangar and continue handlers play a click sound, record a
 * default desktop and load the main scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;


public class VictoryWindow : DeskTop
{
    public UIItemGrid rewardGrid;
    public BUIMapLevelStar rank;
    public Text level;

    [Header("音效")]
    public ICSoundEFF Mod_SE_Normal;
    public ICSoundEFF Mod_SE_Rank;

    void OnEnable()
    {

        rank.SetStarCount(3);

    }

    /// <summary>
    /// Start runs once per object, so re-enabling resets the stars but does not replay the sounds.
    /// </summary>
    void Start()
    {
        Star1();
    }

    void Star1()
    {
        ICSoundPlayer.Instance.PlaySound(Mod_SE_Rank);
        // Invoke finds the method by name, so renaming Star2 or Star3 breaks the chain.
        Invoke("Star2" ,1f);
    }
    void Star2()
    {
        ICSoundPlayer.Instance.PlaySound(Mod_SE_Rank);
        Invoke("Star3", 1f);
    }
    void Star3()
    {
        ICSoundPlayer.Instance.PlaySound(Mod_SE_Rank);
    }

    protected override IEnumerator<int> Init()
    {
        return base.Init();
    }

    public override void OpenWindow()
    {
        base.OpenWindow();
    }

    public override float CloseWindow()
    {
        return base.CloseWindow();
    }

    public void OnCoinPlus()
    {

    }

    public void OnFuelPlus()
    {

    }

    public void OnBuy()
    {
    }

    public void OnHangar()
    {
        if (Mod_SE_Normal)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);

        }
        // Set before loading, so it is in place when stMain starts.
        UIWinMessageCenter.instance.SetDefaultDesktop((int)EDTWindowType.EDU_Hangar);
        BAScense.Load(BAScense.ScenseType.stMain, null);
    }

    public void OnContinue()
    {
        if (Mod_SE_Normal)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);

        }

        UIWinMessageCenter.instance.SetDefaultDesktop((int)EDTWindowType.EDU_Story_Down);
        BAScense.Load(BAScense.ScenseType.stMain, null);
    }

    public void OnService()
    {
    }



}
