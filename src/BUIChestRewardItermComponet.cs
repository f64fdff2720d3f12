/*
 * One reward row in the chest content popup, showing an item's icon and count. OnInit stores the
 * item data, fills a missing Image and Text from its own object, and refreshes. Icons come from
 * the module's ChestSpriteDic when cached. Otherwise they are loaded asynchronously from the Icon
 * resources using the item's res in BBase.DEPOT, and then cached.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class BUIChestRewardItermComponet : BUIBaseComponent
{
    public Image RewardIcon;
    public Text RewardNumText;
    private BGiftData.ItemData CurData;
    public BUIChestContentShowModule ChestModule;

    public override void OnInit(BUIBaseModule _ParentModule,object _Data)
    {
        base.OnInit(_ParentModule,_Data);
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
    public void UpThisData()
    {
        if (CurData != null && RewardIcon != null)
        {
            if (ChestModule == null)
            {
                // m_ParentModule is the module given to OnInit, cast here to reach its sprite
                // cache.
                ChestModule = (BUIChestContentShowModule)m_ParentModule;
            }
            if (ChestModule.ChestSpriteDic != null)
            {
                if (ChestModule.ChestSpriteDic.ContainsKey(CurData))
                {
                    Sprite tmpSprite = ChestModule.ChestSpriteDic[CurData];
                    if (tmpSprite != null)
                    {
                        RewardIcon.sprite = tmpSprite;
                    }
                    else
                    {
                        // A cached null sprite is logged as an error, and the icon is left as it
                        // was.
                        Debug.LogError("CurrencyIcon need show");
                    }
                }
                else
                {
                    BResourcesManager.GetCloneRes("Icon", BBase.DEPOT.GetItemInfoById(CurData.ID).res, (BResourcesData _Data) =>
                    {
                        Sprite tmpSprite = _Data.GetRes<Sprite>();
                        // Null results are cached too, so a later row with the same data takes the
                        // logging path instead of loading again.
                        ChestModule.ChestSpriteDic.Add(CurData, tmpSprite);
                        if (tmpSprite != null)
                        {
                            if (tmpSprite != null)
                            {
                                RewardIcon.sprite = tmpSprite;
                            }
                            else
                            {
                                Debug.LogError("CurrencyIcon need show");
                            }
                        }
                    });
                }
            }
        }
        if (RewardNumText != null)
        {
            // The count is shown even when no icon was set; for example, 3 becomes "3".
            RewardNumText.text = CurData.Count.ToString();
        }
    }
}
