/*
 * One reward row in the achievement popup, showing an item's icon and count. OnInit stores the
 * item data, fills a missing Image and Text from its own object, and refreshes. The icon comes
 * from the parent plane's AchieveSpriteDic when it is cached. Otherwise it is loaded
 * asynchronously from the Icon resources, using the item's res from BBase.DEPOT, and then cached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class BUIAchieveRewardItermCompent : BUIBaseComponent
{
    public Image RewardIcon;
    public Text RewardNumText;
    public BGiftData.ItemData CurData;
    /// <summary>
    /// Last sprite this row took from the cache or from a load.
    /// </summary>
    private Sprite tmpSprite;
    public BUIAchievePopupPlane AchieveModule;

    public override void OnInit(BUIBaseModule _ParentModule, object _Data)
    {
        base.OnInit(_ParentModule, _Data);
        if (_Data is BGiftData.ItemData)
        {
            CurData = (BGiftData.ItemData)_Data;
        }
        if (RewardIcon == null)
        {
            RewardIcon = GetComponent<Image>();
        }
        if (RewardNumText == null)
        {
            RewardNumText = GetComponentInChildren<Text>();
        }
        UpThisData();
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
        // The item data passed here only triggers a refresh; CurData itself is not replaced.
        if (_Data != null && _Data is BGiftData.ItemData)
        {
            UpThisData();
        }
    }

    public void UpThisData()
    {
        if (CurData != null)
        {
            if (RewardIcon != null)
            {
                if (AchieveModule == null)
                {
                    // m_ParentModule is the plane passed to OnInit, cast here to reach its sprite
                    // cache.
                    AchieveModule = (BUIAchievePopupPlane)m_ParentModule;
                }
                if (AchieveModule.AchieveSpriteDic != null)
                {
                    if (AchieveModule.AchieveSpriteDic.ContainsKey(CurData))
                    {
                        tmpSprite = AchieveModule.AchieveSpriteDic[CurData];
                        if (tmpSprite != null)
                        {
                            RewardIcon.sprite = tmpSprite;
                        }
                    }
                    else
                    {
                        BResourcesManager.GetCloneRes("Icon", BBase.DEPOT.GetItemInfoById(CurData.ID).res, (BResourcesData _Data) =>
                        {
                            tmpSprite = _Data.GetRes<Sprite>();
                            // The result is cached even when null, so later rows for the same data
                            // skip the load and leave their icon as it is.
                            AchieveModule.AchieveSpriteDic.Add(CurData, tmpSprite);
                            if (tmpSprite != null)
                            {
                                RewardIcon.sprite = tmpSprite;
                            }
                        });
                    }
                }
            }
            else
            {
                RewardIcon.sprite = tmpSprite;
            }
        }
        if (RewardNumText != null)
        {
            // The count is shown as plain text; for example, 5 becomes "5".
            RewardNumText.text = CurData.Count.ToString();
        }
    }
}
