/*
 * Switches the achievement window between its daily-task and achievement tabs. A tab button
 * reports its selection through OnComponentCall, which shows that tab's panels, hides the others
 * and animates both tab buttons. CallUIModuleDo routes red-dot messages to the matching tab button
 * by HParam.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;
using UnityEngine.UI;

using DG.Tweening;

public class BUIAchievementWindowControllerModel : BUIBaseModule
{
    public BUIDailyTaskModule DailyModule;
    public BUIAchievementModule AchievementModule;
    public BUIAWTaskChestProgressModule ChestProgressMod;

    public BUIAWImageModule ImageMod;

    public GameObject mDailyTaskBtn;
    public GameObject mAchievementBtn;
	public Image mDailyTaskImage;
    public Image mAchievementImage;



    /// <summary>
    /// Y scale and tint of the tab that is not selected, and the time both animations take.
    /// </summary>
    public float UnSelectedZoom = 0.9f;
    public Color UnSelectedColor = Color.white;
    public float UnSelectedTime = 0.3f;


    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // The daily tab shows the daily list and the chest progress bar, and hides the achievement
        // list and the image module.
        if (_Who is BUIOpenDailyTaskBtn)
        {
            if (DailyModule != null)
                DailyModule.gameObject.SetActive(true);

            if (AchievementModule != null)
                AchievementModule.gameObject.SetActive(false);

            if (ImageMod != null)
                ImageMod.gameObject.SetActive(false);
            if (ChestProgressMod != null)
                ChestProgressMod.gameObject.SetActive(true);


            // The chosen tab scales back to 1 in Y while the other shrinks to UnSelectedZoom, 0.9
            // by default, over UnSelectedTime.
            if (mDailyTaskBtn != null)
                mDailyTaskBtn.transform.DOScaleY(1,UnSelectedTime);
            if (mAchievementBtn != null)
                mAchievementBtn.transform.DOScaleY(UnSelectedZoom,UnSelectedTime);

			if (mDailyTaskImage != null)
				mDailyTaskImage.AddColorAT(Color.white,UnSelectedTime);
			if (mAchievementImage != null)
				mAchievementImage.AddColorAT(UnSelectedColor,UnSelectedTime);
        }
        else if (_Who is BUIOpenAchievementBtn)
        {
            // The achievement tab is the mirror case: achievement list and image module on, daily
            // list and chest bar off.
            if (AchievementModule != null)
                AchievementModule.gameObject.SetActive(true);

            if (DailyModule != null)
                DailyModule.gameObject.SetActive(false);

            if (ImageMod != null)
                ImageMod.gameObject.SetActive(true);

            if (ChestProgressMod != null)
                ChestProgressMod.gameObject.SetActive(false);


            if (mAchievementBtn != null)
                mAchievementBtn.transform.DOScaleY(1,UnSelectedTime);
            if (mDailyTaskBtn != null)
                mDailyTaskBtn.transform.DOScaleY(UnSelectedZoom,UnSelectedTime);

            if (mAchievementImage != null)
                mAchievementImage.AddColorAT(Color.white,UnSelectedTime);
            if (mDailyTaskImage != null)
                mDailyTaskImage.AddColorAT(UnSelectedColor,UnSelectedTime);
        }

        // Calls from other components change nothing here and only reach the base.
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        // HParam 2 goes to the achievement tab and 1 to the daily tab; each button parses _Msg as
        // true or false for its red dot.
        if (_HParam == 2)
        {
            BUIOpenAchievementBtn tmpAchievementModuleBtn = this.GetComponentWithType<BUIOpenAchievementBtn>();
            if (tmpAchievementModuleBtn != null)
            {
                tmpAchievementModuleBtn.CallComponentDo(_Msg, _HParam, _LParam, _Data);
            }
        }

        if (_HParam == 1)
        {
            BUIOpenDailyTaskBtn tmpDailyModuleBtn = this.GetComponentWithType<BUIOpenDailyTaskBtn>();
            if (tmpDailyModuleBtn != null)
            {
                tmpDailyModuleBtn.CallComponentDo(_Msg, _HParam, _LParam, _Data);
            }
        }

        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }
}
