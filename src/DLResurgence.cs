/*
 * Revive dialog that, each time it is enabled, restarts a BGCenter.CENTER countdown, passing it
 * CloseDialog and TickTime. It also rebuilds a row of reward items parsed from ResurgenceItemMsg.
 * The revive button sends a relife purchase whose result returns to OnSellBack, which can resume
 * the game and close the dialog. Cancel stops the countdown and closes. Item icons load
 * asynchronously, and each loaded sprite is cached under its res key.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 游戏复活弹窗.
/// </summary>
/// <remarks>
/// 2020-2-25
/// </remarks>
public class DLResurgence : Dialog
{
    //倒计时时间
    public Text TxTickTime;
    //复活次数
    public Text TxChanceTime;
    //消耗钻石
    public Text TxDiamCost;
    //文本描述
    public Text TxResurgenDesc;
    //复活按钮
    public Button ResurgenceBtn;
    //取消按钮
    public Button CancelBtn;

    public BUISettleItem Mod_Item;

    public Transform Content;


    public string ResurgenceDescMsg;

    public string ResurgenceItemMsg;

    public ICSoundEFF Mod_SE_OnClick;

    public ICSoundEFF Mod_SE_OnCancel;

    private List<BUISettleItem> mItemList;

    private Dictionary<string, Sprite> mItenIconDic;

    private void Awake()
    {
        if(ResurgenceBtn != null)
        {
            ResurgenceBtn.onClick.AddListener(OnClick);
        }

        if(CancelBtn != null)
        {
            CancelBtn.onClick.AddListener(OnCancel);
        }
    }

    # region Monobehaviour function

    //使能方法
    public void OnEnable()
    {
        // Runs on every enable, so reopening the dialog restarts the countdown and rebuilds the
        // items.
        BGCenter.CENTER.StartCountdown(CloseDialog, TickTime);

        //描述文本设置
        if (TxResurgenDesc != null)
        {
            TxResurgenDesc.text = ResurgenceDescMsg;
        }

        InitScrollItem();

       
    }

    // Use this for initialization
    void Start ()
    {

    }

    #endregion

    //点击效果
    public void OnClick()
    {
        if(Mod_SE_OnClick != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_OnClick);
        }
        // The purchase result arrives later in OnSellBack; this method does not close the dialog
        // itself.
        PayDataSI data=PayDataSI.RelifeData(2, OnSellBack);

        BBase.MY.Buy(data);
    }

    //点击取消
    public void OnCancel()
    {
        if (Mod_SE_OnCancel != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_OnCancel);
        }
        //先停止计时
        BGCenter.CENTER.StopCountDown();
        // The countdown is stopped first so the CloseDialog handed to it in OnEnable is not left
        // pending after the dialog has already closed.
        CloseDialog();
    }

    //倒计时
    public void TickTime(int _Time)
    {
        if (TxTickTime != null)
        {
            TxTickTime.text = _Time.ToString();
        }
    }

    //初始化滚动物体
    private void InitScrollItem()
    {
        // Without a template or a parent there is nothing to build, and the items from the
        // previous enable are left in place.
        if (Mod_Item == null || Content==null)
        {
            return ;
        }

        if(mItenIconDic == null )
        {
            mItenIconDic = new Dictionary<string, Sprite>();
        }

        if (mItemList == null)
        {
            mItemList = new List<BUISettleItem>();
        }
        else
        {
            // Items from the previous enable are destroyed first so that reopening does not
            // duplicate the row.
            foreach (BUISettleItem _index in mItemList)
            {
                Destroy(_index.gameObject);
            }
            mItemList.Clear();
        }

        // Entries are separated by ';'. A null parse result leaves the row empty.
        BDItemGroup _igRelifeInfo = BDItemGroup.CreateFromStr(ResurgenceItemMsg, ';');

        if(_igRelifeInfo == null)
        {
            return;
        }

        foreach(BDItemData _index in _igRelifeInfo.AsArry)
        {
            if(_index == null)
            {
                continue;
            }

            BUISettleItem tmpItem = Instantiate(Mod_Item);

            if (tmpItem != null)
            {
                // The clone is activated explicitly because the template may be kept inactive.
                if(!tmpItem.gameObject.activeInHierarchy)
                {
                    tmpItem.gameObject.SetActive(true);
                }
                tmpItem.transform.SetParent(Content);

                //注意：这儿的显示格式是先显示->xx名称->:->数量
                tmpItem.InitItem(_index.ID, _index.Count);
                // The icon loads asynchronously. The item is added to mItemList right away, and
                // its sprite is filled in only when the load callback runs.
                BResourcesManager.GetCloneRes("Icon", BBase.DEPOT.GetItemInfoById(_index.ID).res, (BResourcesData _ResData) =>
                {
                    //读取资源成功，使用物品框架的Icon资源进行填充
                    Sprite curSprite = _ResData.GetRes<Sprite>();
                    if (curSprite != null)
                    {
                        tmpItem.ItemIconImg.sprite = curSprite;

                        //取对象进行判断
                        BDItemInfo tmpItemInfo = BBase.DEPOT.GetItemInfoById(_index.ID);

                        if(tmpItemInfo != null)
                        {
                            // Only the first sprite for each res key is cached; later loads of the
                            // same resource keep the earlier entry.
                            if(!mItenIconDic.ContainsKey(tmpItemInfo.res))
                            {
                                //注意物品信息对应的资源中的关键字为res
                                mItenIconDic.Add(BBase.DEPOT.GetItemInfoById(_index.ID).res, curSprite);
                            }
                        }

                    }
                });
   
                mItemList.Add(tmpItem);
            }
        }
    }

    //出售回调更新
    private void OnSellBack(bool _success, BDItemGroup _ig)
    {
        // The game continues and the dialog closes only when the returned group contains an entry
        // with ID 900; otherwise the dialog stays open.
        foreach (BDItemData _index in _ig.AsArry)
        {
            if (_index != null && _index.ID == 900)
            {
                BGCenter.GameContinue();
                CloseDialog();
            }
        }
    }
    /// <summary>
    /// On a successful sale, grants each parsed revive item through BBase.MY.AddItem, then resumes
    /// the game and closes the dialog. A failed sale changes nothing.
    /// </summary>
    private void SellBack(PayData Data, bool IsSellingOK, string Msg)
    {

        if (IsSellingOK)
        {
            BDItemGroup _igResrugence = BDItemGroup.CreateFromStr(ResurgenceItemMsg, ';');

            if (_igResrugence == null)
            {
                return;
            }

            foreach (BDItemData _index in _igResrugence.AsArry)
            {
                if (_index == null)
                {
                    continue;
                }

                BBase.MY.AddItem(_index.ID, _index.Count, 1);
            }
            BGCenter.GameContinue();
            CloseDialog();

        }
    }
}
