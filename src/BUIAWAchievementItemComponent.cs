/*
 * Shows one achievement row. UpInfo reads the row's AchievementTask and its config from
 * BBase.TaskCenter, fills in the name, description, progress count, icon and first reward, and
 * sets the claim button from the gift state. It also destroys or hides the row when there is
 * nothing left to show. OnInit sets the task and refreshes at once, and later refreshes come
 * through CallComponentDo. A claim click records the row in the static CurrentSelected and hands
 * the task to the parent module, so the next refresh plays a squash animation on that row.
 */
using UnityEngine;

using NL.U3D.UI.WindowFram;
using BTaskData;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class BUIAWAchievementItemComponent : BUIBaseComponent
{
    public Image AchieveIconImg;
    public AchievementTask CurTask;
    public Text TxAchievementName;
    public Text TxAchievementDescription;
    public Text TxAchievementCurrentCount;
    public Sprite GetGiftSprite;
    public Image FinishedImage;
    public Button GetGiftButton;
    public Image GetGiftBtnImg;

    public Image CurAcheiveReward;
    public Text m_RewardText;

    public ICSoundEFF Mod_SE_ClickBt;

    private Sprite IconSprite;

    /// <summary>
    /// Filled lazily in UpInfo by casting m_ParentModule; the cast throws if the parent is not a
    /// BUIAchievementModule.
    /// </summary>
    private BUIAchievementModule ParentModule;
    public Text RewardText
    {
        get { return m_RewardText; }
        set { m_RewardText = value; }
    }
    public string m_FolderName;

    public string FolderName
    {
        get { return m_FolderName; }
        set { m_FolderName = value; }
    }


    private void Awake()
    {
        // An empty folder name falls back to Icon, the same folder the reward icons load from.
        if (FolderName == string.Empty)
        {
            FolderName = "Icon";
        }        
    }
	/// <summary>
	/// Static, so every row shares it: it holds the row whose claim button was clicked last, and
	/// only that row animates in UpInfo.
	/// </summary>
	public static BUIAWAchievementItemComponent CurrentSelected;

    //初始化按钮
    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);
        // If the first data entry is not an AchievementTask, CurTask stays as it was and the row
        // still refreshes.
        if (_Data != null && _Data.Length > 0 && _Data[0] is AchievementTask)
        {
            CurTask = _Data[0] as AchievementTask;
        }
        UpInfo();

    }

    //点击领取礼物按钮
    public void OnGetGiftClick()
    {
		// Set before the message goes to the parent, so the refresh that follows the claim finds
		// this row selected.
		CurrentSelected = this;

        if (Mod_SE_ClickBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ClickBt);
        }
        if (CurTask != null && m_ParentModule != null && m_ParentModule != null)
        {
            // The task goes along as the data; the parent module decides what the claim does.
            m_ParentModule.CallModuleDo(string.Empty, 6, 0, CurTask);
        }
    }

    //消息处理
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        // Only the achievement-info message refreshes the row; every message still reaches the
        // base class.
        switch ((BUITaskData.BUITaskMsg)_HParam)
        {
            case BUITaskData.BUITaskMsg.tmUpAchievementInfoMsg:

                UpInfo();

                break;

        }

        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);

    }

    //刷新当前任务信息
    private void UpInfo()
    {

        if (BUIAWAchievementItemComponent.CurrentSelected == this)
        {
            // Squashes the row to zero height in 0.2 s, then restores it in 0.1 s.
            this.transform.DOScaleY(0,0.2f).OnComplete(
                () => 
                {

                    this.transform.DOScaleY(1, 0.1f);

                }
                );

        }

        if (CurTask != null)
        {
            // A condition value above 9999 destroys the row at once.
            if (CurTask.CurConditionVaule > 9999)
            {
                GameObject.Destroy(this.gameObject);
                return;
            }

            IFAchievement tmpData = BBase.TaskCenter.GetAchevenment(CurTask.Key);

            if (tmpData == null)
            {

                // A task with no config is destroyed after 0.2 s, the same length as the squash
                // above.
                GameObject.Destroy(this.gameObject,0.2f);
                return;
            }

            if (CurTask.CurGiftState == GiftState.gsFinished && CurTask.NextID == -1)
            {
                // A finished task with NextID -1 is only hidden, so its object stays alive.
                this.gameObject.SetActive(false);
                return;
            }

            // A negative Next means there is no further stage, so the row is destroyed once claimed.
            if(tmpData.Next < 0 && CurTask.CurGiftState == GiftState.gsFinished)
            {
                GameObject.Destroy(this.gameObject);
                return;
            }

            //成就状态变化
            switch (CurTask.CurGiftState)
            {
                case GiftState.gsSleep:
                    // The sleep state needs both the button and the reward image; the button is
                    // shown but cannot be pressed.
                    if (GetGiftButton != null && CurAcheiveReward != null)
                    {

                        if (FinishedImage != null)
                        {
                            FinishedImage.gameObject.SetActive(false);
                        }
                        CurAcheiveReward.gameObject.SetActive(true);

                        GetGiftButton.interactable = false;

                        GetGiftButton.gameObject.SetActive(true);
                    }

                    break;
                case GiftState.gsActive:
                    //显示领取礼物按钮
                    if (GetGiftButton != null)
                    {

                        if (FinishedImage != null)
                        {
                            FinishedImage.gameObject.SetActive(false);
                        }

                        GetGiftButton.interactable = true;

                        GetGiftButton.gameObject.SetActive(true);
                    }
                    break;
            }

            if (AchieveIconImg != null)
            {
                // The icon loads through a callback and is set only when the callback gets data,
                // so a failed load keeps the old icon.
                BResourcesManager.GetCloneRes(FolderName, tmpData.Res,
                    (_Data) =>
                    {
                        if (_Data != null)
                        {
                            AchieveIconImg.sprite = _Data.GetRes<Sprite>();
                        }
                    });
            }

            if (TxAchievementDescription != null)
            {
                TxAchievementDescription.text = tmpData.Desc;
            }

            if (TxAchievementCurrentCount != null)
            {
                // Shows progress as current/target, for example 3/10.
                TxAchievementCurrentCount.text = CurTask.CurConditionVaule + "/" + tmpData.ConditionValue;
            }

            if (TxAchievementName != null)
            {
                TxAchievementName.text = tmpData.Name;
            }

            
            if (CurAcheiveReward != null && BBase.DEPOT != null)
            {
                
                // Same key as tmpData, which cannot be null at this point.
                IFAchievement achevenment = BBase.TaskCenter.GetAchevenment(CurTask.Key);

                // Only the first gift entry is shown, and indexing it needs at least one entry.
                List<BGiftData.ItemData> tmpGifts = BBase.GiftCenter.GetGift(achevenment.GiftID);      //领取到的礼物

                BDItemInfo achieveiD = BBase.DEPOT.GetItemInfoById(tmpGifts[0].ID);               //礼物道具信息

                if (RewardText != null)
                {
                    // A gift count of 5 reads x5.
                    RewardText.text = "x" + tmpGifts[0].Count;
                }
                    


                if (ParentModule == null)
                {
                    ParentModule = (BUIAchievementModule)m_ParentModule;
                }



                if (ParentModule.AchieveSpriteDic != null)
                {
                    //是否已经收集过该道具的贴图
                    if (ParentModule.AchieveSpriteDic.ContainsKey(achieveiD.res))
                    {
                        IconSprite = ParentModule.AchieveSpriteDic[achieveiD.res];

                        CurAcheiveReward.sprite = IconSprite;
                    }
                    else
                    {
                        // Reward icons always load from the Icon folder, not from FolderName.
                        BResourcesManager.GetCloneRes("Icon", achieveiD.res, (_Data) =>
                        {
                            if (_Data != null)
                            {
                                IconSprite = _Data.GetRes<Sprite>();
                                // Checked again inside the callback because another row may have
                                // cached the same res while this load was pending, and
                                // Dictionary.Add throws on a duplicate key.
                                if (!ParentModule.AchieveSpriteDic.ContainsKey(achieveiD.res))
                                {
                                    ParentModule.AchieveSpriteDic.Add(achieveiD.res, IconSprite);
                                }
                                CurAcheiveReward.sprite = IconSprite;
                            }
                        });

                    }
                }
                
            }

        }

    }
}
