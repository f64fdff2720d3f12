/*
 * Builds a horizontal list of VIP pages from VIP messages and scrolls it one page at a time.
 * InitBaseMoudle creates an item for each message whose VIP level is not 0, fills its texts and
 * icon, then spaces the page positions evenly from the child count of Content. Drags and the arrow
 * buttons move mCurPage within 0..mScrollPart and set mIsLerp. Update then eases the scroll rect
 * toward that page until it is within 0.001. Calls from the items are passed unchanged to the
 * parent window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class BUIVIPInformMod : BUIBaseModule
{
    public ScrollRect VIPInformItemScrollRect;
    public RectTransform Content;
    public HorizontalLayoutGroup HorizontalLayout;
    public BUIVIPInformItemCom Mod_VIPInformPrefab;
    public LayoutElement VIPInformItemLayout;

    public Button ScrollLeftBtn;
    public Button ScrollRightBtn;

    public ICSoundEFF Mod_SE_ScrollBtn;

    /// <summary>
    /// The items created here, kept so that RefreshVIPInformItem can update them.
    /// </summary>
    private List<BUIVIPInformItemCom> mVIPInfoComList;
    /// <summary>
    /// A cache of icon sprites keyed by resource name, shared by all items.
    /// </summary>
    private Dictionary<string, Sprite> mVipGiftIconDic;
    /// <summary>
    /// The normalized horizontal scroll position of each page.
    /// </summary>
    private float[] mVIPInformPagePosArr;

    /// <summary>
    /// The normalized distance between two neighbouring pages.
    /// </summary>
    private float mUnit;
    private bool mIsLerp;
    /// <summary>
    /// The page count minus one, which is also the last valid page index.
    /// </summary>
    private int mScrollPart;
    private int mCountPage;

    /// <summary>
    /// The index of the target page. It starts at 0, the leftmost page.
    /// </summary>
    private int mCurPage;
    /// <summary>
    /// 缓动过渡的快慢
    /// </summary>
    public float SmoothingFactor = 4f;
    private float mMouseBeginX;
    private float mMouseEndX;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data = null)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        // The collections are created only once, so a second call keeps the earlier items and adds
        // new ones.
        if (mVipGiftIconDic == null)
        {
            mVipGiftIconDic = new Dictionary<string, Sprite>();
        }

        if(mVIPInfoComList == null)
        {
            mVIPInfoComList = new List<BUIVIPInformItemCom>();
        }

        // With no data, no items are built, but the page positions and the arrow buttons are still
        // set up.
        if (_Data != null && Mod_VIPInformPrefab != null && Content != null)
        {
            foreach (object tmpData in _Data)
            {
                if (tmpData != null && tmpData is IFVipMsg)
                {
                    IFVipMsg tmpVipMsg = tmpData as IFVipMsg;
                    //VIP0 则跳过生成
                    if(tmpVipMsg.VipLv == 0)
                    {
                        continue;
                    }

                    // The clone is activated and its local transform is reset, so that the layout
                    // group under Content can place it.
                    BUIVIPInformItemCom tmpVipInformItemCom = GameObject.Instantiate<BUIVIPInformItemCom>(Mod_VIPInformPrefab);
                    tmpVipInformItemCom.gameObject.SetActive(true);
                    tmpVipInformItemCom.transform.SetParent(Content);
                    tmpVipInformItemCom.transform.localRotation = Quaternion.identity;
                    tmpVipInformItemCom.transform.localPosition = Vector3.zero;
                    tmpVipInformItemCom.transform.localScale = Vector3.one;

                    tmpVipInformItemCom.VipLevel = tmpVipMsg.VipLv;
                    tmpVipInformItemCom.VipGiftId = tmpVipMsg.VipGiftId;
                    tmpVipInformItemCom.VIPTitleTex.text = string.Format("VIP {0}", tmpVipMsg.VipLv);

                    // Turns each literal backslash-n in the description into a real line break.
                    string tmpDescStr = tmpVipMsg.VipDesc.Replace("\\n", "\n");
                    tmpVipInformItemCom.VIPDescTex.text = tmpDescStr;


                    tmpVipInformItemCom.VIPGiftTipTex.text = string.Format("VIP {0} 专属奖励", tmpVipMsg.VipLv);
                    // The cost text is the count of item 101 in the Spend string, read as a
                    // ';'-separated item group.
                    tmpVipInformItemCom.VIPGiftCostTex.text = string.Format("{0}", BDItemGroup.CreateFromStr(tmpVipMsg.Spend, ';').GetItemCount(101));
                    //设置VIP图标
                    if (mVipGiftIconDic.ContainsKey(tmpVipMsg.Res)) //有缓存直接从缓存里取
                    {
                        tmpVipInformItemCom.VIPGiftIconImg.sprite = mVipGiftIconDic[tmpVipMsg.Res];
                    }
                    else //没有缓存则从图集里取
                    {
                        // Icons load asynchronously. Two pages with the same icon that both miss
                        // the cache before either load finishes both store under one key, and the
                        // later store replaces the earlier one.
                        BResourcesManager.GetCloneRes("Icon", tmpVipMsg.Res, (_ResData) =>
                        {
                            Sprite tmpSprite = _ResData.GetRes<Sprite>();
                            if (tmpSprite != null)
                            {
                                tmpVipInformItemCom.VIPGiftIconImg.sprite = tmpSprite;

                                mVipGiftIconDic[tmpVipMsg.Res] = tmpSprite;
                            }
                        });
                    }

                    // OnInit makes this module the item's parent, so purchase results come back
                    // here. The item then sets its own state.
                    tmpVipInformItemCom.OnInit(this);
                    tmpVipInformItemCom.RefreshVipGiftData();

                    mVIPInfoComList.Add(tmpVipInformItemCom);
                }
            }
        }

        InitVIPItemPage();
        CheckScrollBtnState();
    }

    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data = null)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    /// <summary>
    /// 刷新VIP特权界面显示
    /// </summary>
    public void RefreshVIPInformItem()
    {
        if (mVIPInfoComList != null)
        {
            foreach (BUIVIPInformItemCom tmpVIPInformCom in mVIPInfoComList)
            {
                if (tmpVIPInformCom != null)
                {
                    tmpVIPInformCom.RefreshVipGiftData();
                }
            }
        }
    }

    void Start()
    {
    }

    void Update()
    {
        LerpPage();
    }

    /// <summary>
    /// 初始化VIP界面滑动点
    /// </summary>
    private void InitVIPItemPage()
    {
        // Counts every child of Content, including any that were not created by this module. For
        // example, 4 children give mScrollPart 3, mUnit 1/3 and positions 0, 0.333, 0.667 and 1.
        mCountPage = Content.childCount;

        mVIPInformPagePosArr = new float[mCountPage];
        //移动的总页数
        mScrollPart = mCountPage - 1;
        mUnit = 1f / mScrollPart;
        for (int i = 0; i < mCountPage; i++)
        {
            mVIPInformPagePosArr[i] = i * mUnit;
        }
    }

    /// <summary>
    /// 页面滚动的方法
    /// </summary>
    private void LerpPage()
    {
        //是否进入缓动状态
        if (mIsLerp)
        {
            //将要移动到的位置
            float targetVal = mVIPInformPagePosArr[mCurPage];
            // Mathf.Lerp clamps t to 1. With SmoothingFactor 4 at 60 fps, t is about 0.067, so
            // each frame closes about 6.7% of the remaining gap. When deltaTime × 4 reaches 1, the
            // scroll jumps straight to the target.
            VIPInformItemScrollRect.horizontalNormalizedPosition = Mathf.Lerp(VIPInformItemScrollRect.horizontalNormalizedPosition, targetVal, Time.deltaTime * SmoothingFactor);
            //当移动的位置和目标的位置的距离小于0.001f 停止切换
            float dis = VIPInformItemScrollRect.horizontalNormalizedPosition - targetVal;
            // Once the scroll is close enough, easing stops and the arrow buttons are updated for
            // the new page.
            if (Mathf.Abs(dis) < 0.001f)
            {
                CheckScrollBtnState();
                mIsLerp = false;
            }
        }
    }

    /// <summary>
    /// 根据缩放的位置计算出位置所对应的页码
    /// </summary>
    /// <param name="currentPosX"></param>
    /// <returns></returns>
    private int ComputePagePosX(float currentPosX)
    {
        // Maps a normalized position to a page index, limited to 0..mScrollPart and truncated.
        // With 4 pages, position 0.5 gives 3 × (0.5 − 0.1667) + 1 = 2.0, which is page 2. Position
        // 0 gives 0.5, which is page 0.
        float tmpVal = mScrollPart * (currentPosX - mUnit / 2) + 1;
        if (tmpVal < 0)
        {
            tmpVal = 0;
        }
        if (tmpVal > mScrollPart)
        {
            tmpVal = mScrollPart;
        }
        return (int)(tmpVal);
    }

    /// <summary>
    /// 开始拖拽
    /// </summary>
    /// <param name="_Data"></param>
    public void OnBeginDrag(BaseEventData _Data)
    {
        // Stops any easing in progress, so it does not pull against the drag.
        mIsLerp = false;
        PointerEventData tmpPointData = (_Data as PointerEventData);
        // Records the screen x position where the drag starts, for comparison in OnEndDrag.
        mMouseBeginX = tmpPointData.position.x;
    }

    public void OnEndDrag(BaseEventData _Data)
    {
        PointerEventData tmpPointData = (_Data as PointerEventData);
        mMouseEndX = tmpPointData.position.x;
        //根据距离判断是往左还是往右
        if (mMouseEndX > mMouseBeginX)
        {
            MoveLeft();
        }
        else
        {
            MoveRight();
        }
        mIsLerp = true;
    }

    private void MoveLeft()
    {
        //限制滑动到边界的情况
        if ((mCurPage -= 1) < 0)
        {
            mCurPage = 0;
        }
    }

    private void MoveRight()
    {
        //限制滑动到边界的状况
        if ((mCurPage += 1) > mScrollPart)
        {
            mCurPage = mScrollPart;
        }
    }

    /// <summary>
    /// 左按钮左移
    /// </summary>
    public void OnClickScrollLeft()
    {
        if (Mod_SE_ScrollBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ScrollBtn);
        }
        MoveLeft();
        // Starts easing toward the new page. The arrow buttons are updated when LerpPage settles.
        mIsLerp = true;
    }

    /// <summary>
    /// 右按钮右移
    /// </summary>
    public void OnClickScrollRight()
    {
        if (Mod_SE_ScrollBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ScrollBtn);
        }
        MoveRight();
        mIsLerp = true;
    }

    /// <summary>
    /// 检查滚动按钮状态
    /// </summary>
    private void CheckScrollBtnState()
    {
       //左边界
        if (mCurPage == 0)
        {
        }
        else if (mCurPage == mScrollPart)//右边界
        {
        }
        else //中间态
        {
            if (ScrollLeftBtn != null)
            {
                ScrollLeftBtn.gameObject.SetActive(true);
                ScrollLeftBtn.interactable = true;
            }

            if (ScrollRightBtn != null)
            {
                ScrollRightBtn.gameObject.SetActive(true);
                ScrollRightBtn.interactable = true;
            }
        }
    }
}
