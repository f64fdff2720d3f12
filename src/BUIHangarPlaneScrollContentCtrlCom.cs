/*
 * Runs a looping horizontal carousel of plane elements under a HorizontalLayoutGroup, treating the
 * middle child (childCount / 2) as the selected plane. Init clones RefElement for each data entry,
 * alternating front and back so the first entry lands in the middle, then enlarges the center and
 * reports its DataIndex to the parent module. Move tweens the container by whole cells and
 * rescales the old and new centers. On completion ReFreshContent rotates one child from one end to
 * the other and snaps back to StartPostion, so the row appears endless. ShowListWithType swaps
 * which element group is parented here and which sits under HideRoot.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 主要控制每一个飞机单元的显示
/// </summary>
[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(HorizontalLayoutGroup))]
public class BUIHangarPlaneScrollContentCtrlCom : BUIBaseComponent
{
    /// <summary>
    /// Smallest odd number not below the view count passed to Init, computed as 2 * floor(n / 2) +
    /// 1, so 4 gives 5 and 5 stays 5.
    /// </summary>
    int m_ShowingListMinPlaneCount = 0;

    public BUIHangarPlaneScrollElement RefElement = null;
    public List<BUIHangarPlaneScrollElement> UIElementList = null;
    /// <summary>
    /// Elements grouped by type key; ShowListWithType parents one group here and moves the rest
    /// under HideRoot.
    /// </summary>
    public Dictionary<int, List<BUIHangarPlaneScrollElement>> ShowDic = null;
    public List<BUIHangarPlaneScrollElement> CurShowElementList = null;

    public RectTransform HideRoot = null;

    RectTransform m_TransRect = null;

    /// <summary>
    /// Rest position the container returns to after each move; Init shifts it by PlaneOffSetValue
    /// when the element count is even.
    /// </summary>
    Vector3 StartPostion = Vector3.zero;

    int CurShowPlaneType;     // 用于显示变量，上一次的值
    /// <summary>
    /// With CurShowPlaneType, lets ShowListWithType skip a repeat request for the type already
    /// shown. The flag covers the first call, when the type field holds only its default.
    /// </summary>
    bool m_HasShownPlaneType = false;

    public HorizontalLayoutGroup LayoutControl = null;

    int m_CurSelectIndex = -1;

    public float PlaneOffSetValue = -200f;              // 偏移

    /// <summary>
    /// 缩放的系数
    /// </summary>
    public float OtherPlaneScaleValue;          // 其他飞机缩放的系数
    public float CurrentPlaneScaleValue;          // 当前飞机缩放的系数

    /// <summary>
    /// 获取当前的选中元素
    /// </summary>
    public BUIHangarPlaneScrollElement CurretSelectElement
    {
        get
        {
            // Takes the middle child in hierarchy order, index 2 of both 5 and 4 children. At
            // least one child is needed, since GetChild throws when out of range.
            int tmpCenterIndex = m_TransRect.childCount / 2;
            Transform _Child = m_TransRect.GetChild(tmpCenterIndex);
            if (_Child != null)
            {
                return _Child.GetComponent<BUIHangarPlaneScrollElement>();
            }
            return null;
        }
    }

    /// <summary>
    /// 获取单个元素的宽度
    /// </summary>
    public float CellWidth
    {
        get
        {
            // With no padding, five 100-wide cells and spacing 20 give a width of 580, so (580 +
            // 20) / 5 = 120, the distance between neighbouring centers.
            float tmpCellWidth = (m_TransRect.sizeDelta.x + LayoutControl.spacing) / m_TransRect.childCount;
            return tmpCellWidth;
        }
    }

    /// <summary>
    /// 初始化显示的飞机列表
    /// </summary>
    /// <param name="_ElementsDatas">飞机数据</param>
    /// <param name="_PlaneViewCount">一次性显示的飞机数量</param>
    public void Init(int _PlaneViewCount, List<UIHangarData.SelectUIElementData> _ElementsDatas)
    {
        // The RectTransform and the first rest position are cached on the first call only.
        if (m_TransRect == null)
        {
            m_TransRect = GetComponent<RectTransform>();
            StartPostion = m_TransRect.localPosition;
        }

        if (m_TransRect == null)
        {
            m_TransRect = GetComponent<RectTransform>();
        }

        if (UIElementList == null)
        {
            UIElementList = new List<BUIHangarPlaneScrollElement>();
        }

        if (RefElement == null)
        {
            return;
        }

        //计算改变的步长，如果数量奇数，步长则为一个间隔
        //否则就取两个间隔
        m_ShowingListMinPlaneCount = 2 * Mathf.FloorToInt(_PlaneViewCount / 2f) + 1;

        //计算列表填充的部分
        int tmpFillPlaneCount = 0;

        // Entries alternate sides: five go in as [4,2,0,1,3], putting entry 0 at child index 2,
        // the center. With four, [2,0,1,3] puts entry 1 at the center.
        int tmpLocalInsertIndex = 0;
        if (_ElementsDatas != null)
        {
            //哪怕是在最前面或者后面插入，都应该
            tmpFillPlaneCount = m_ShowingListMinPlaneCount - _ElementsDatas.Count;

            foreach (var item in _ElementsDatas)
            {
                BUIHangarPlaneScrollElement tmpElement = Instantiate(RefElement);
                tmpElement.Init(item);

                tmpElement.name = "Plane_" + item.Index.ToString();
                tmpElement.transform.SetParent(transform);
                tmpElement.transform.localScale = new Vector3(OtherPlaneScaleValue, OtherPlaneScaleValue, OtherPlaneScaleValue);
                tmpElement.transform.localPosition = Vector3.zero;

                if (!tmpElement.gameObject.activeInHierarchy)
                {
                    tmpElement.gameObject.SetActive(true);
                }

                //用于局部插入，目的是保证最开始的时候，飞机能够居中
                if (tmpLocalInsertIndex % 2 == 0)
                {
                    tmpElement.transform.SetAsFirstSibling();
                }
                else
                {
                    tmpElement.transform.SetAsLastSibling();
                }
                tmpLocalInsertIndex++;
                UIElementList.Add(tmpElement);
            }
        }

        if (UIElementList != null)
        {
            // Both fields now refer to the same list, so the Clear and AddRange in ReFreshContent
            // also rewrite UIElementList.
            CurShowElementList = UIElementList;
        }

        if (CurShowElementList != null)
        {
            m_CurSelectIndex = CurShowElementList.Count / 2;
        }

        // An even count has no single middle cell, so the rest position is shifted on x by
        // PlaneOffSetValue (default -200).
        if (UIElementList.Count % 2 == 0)
        {
            StartPostion = m_TransRect.localPosition + new Vector3(PlaneOffSetValue, 0, 0);
        }
        else
        {
            StartPostion = m_TransRect.localPosition;
        }
        m_TransRect.localPosition = StartPostion;

        if (LayoutControl != null)
        {
            LayoutControl.useGUILayout = true;
        }

        // The center element is enlarged, and its DataIndex is sent to the parent module as the
        // _LParam of an lopSelect call.
        CurretSelectElement.GetComponent<RectTransform>().localScale = new Vector3(CurrentPlaneScaleValue, CurrentPlaneScaleValue, CurrentPlaneScaleValue);

        int tmpIndex = CurretSelectElement.DataIndex;
        if (m_ParentModule != null)
        {
            m_ParentModule.OnComponentCall(this, string.Empty, (int)BUIHangarPlaneScrollCtrlCom.LoopOP.lopSelect, tmpIndex, null);
        }

    }

    /// <summary>
    /// 移动控制
    /// </summary>
    /// <param name="_MoveDir"></param>
    /// <param name="_Distance"></param>
    /// <param name="_MoveTime"></param>
    public void Move(UnityAction _OnMoveStart, UnityAction _OnMoveFinished, Vector3 _MoveDir, int _Distance, float _MoveTime)
    {
        // The target is whole cells away, e.g. direction (1,0,0) and distance 1 with a 120 cell
        // width moves x by +120.
        Vector3 tmpMovePos = m_TransRect.localPosition + _MoveDir * _Distance * CellWidth;

        // Both callbacks are invoked directly, so neither may be null. ReFreshContent runs before
        // _OnMoveFinished, so the hierarchy is already rotated when the caller is notified.
        m_TransRect.DOLocalMove(tmpMovePos, _MoveTime).OnStart(() => { _OnMoveStart(); ScalePlaneIcon(_MoveDir.x, _MoveTime); }).
            OnComplete(() => { ReFreshContent(_MoveDir.x); _OnMoveFinished(); });
    }

    public void ScalePlaneIcon(float _CurDir, float _MoveTime)
    {


        // A positive direction moves content right, so the left neighbour becomes the center; a
        // negative one picks the right neighbour. Scaling takes the same time as the move.
        var tmpPreChoose = m_TransRect.childCount / 2;
        var tmpNewChoose = -1;
        if (_CurDir > 0)
        {
            tmpNewChoose = tmpPreChoose - 1;
        }
        else if (_CurDir < 0)
        {
            tmpNewChoose = tmpPreChoose + 1;
        }
        Transform _PreCenterChild = m_TransRect.GetChild(tmpPreChoose);
        if (_PreCenterChild != null)
        {
            _PreCenterChild.DOScale(OtherPlaneScaleValue, _MoveTime);
        }

        Transform _NewCenterChild = m_TransRect.GetChild(tmpNewChoose);
        if (_NewCenterChild != null)
        {
            _NewCenterChild.DOScale(CurrentPlaneScaleValue, _MoveTime);
        }
    }

    /// <summary>
    /// 刷新内容
    /// </summary>
    /// <param name="_CurDir"></param>
    public void ReFreshContent(float _CurDir)
    {
        // After a move left, the first child goes to the end: [A,B,C,D,E] becomes [B,C,D,E,A], so
        // D, the new center, sits at index 2. A move right sends the last child to the front
        // instead.
        if (_CurDir < 0)
        {
            var tmpFirstSibling = m_TransRect.GetChild(0);
            if (tmpFirstSibling != null)
            {
                tmpFirstSibling.SetAsLastSibling();
            }
        }
        else if (_CurDir > 0)
        {
            var tmpFirstSibling = m_TransRect.GetChild(m_TransRect.childCount - 1);
            if (tmpFirstSibling != null)
            {
                tmpFirstSibling.SetAsFirstSibling();
            }
        }
        CurShowElementList.Clear();
        // GetComponentsInChildren returns active elements in hierarchy order, so the list follows
        // the rotated child order.
        CurShowElementList.AddRange(GetComponentsInChildren<BUIHangarPlaneScrollElement>());
        // Snapping back cancels the tween's offset; because of the rotation, the new center
        // already sits in the middle slot.
        m_TransRect.localPosition = StartPostion;
    }

    /// <summary>
    /// 显示某种类型的飞机列表
    /// </summary>
    /// <param name="_Key"></param>
    public void ShowListWithType(int _Key)
    {
        // Repeating the type already shown does nothing.
        if (m_HasShownPlaneType && CurShowPlaneType == _Key)
        {
            return;
        }

        // Nothing changes, and the type is not recorded, unless both HideRoot and ShowDic are set.
        // SetParent places each shown element after the existing children.
        if (HideRoot != null && ShowDic != null)
        {
            foreach (var item in ShowDic)
            {
                if (item.Key != _Key)
                {
                    if (item.Value != null)
                    {
                        foreach (var element in item.Value)
                        {
                            if (element != null)
                            {
                                element.transform.SetParent(HideRoot);
                            }
                        }
                    }
                }
                else
                {
                    if (item.Value != null)
                    {
                        foreach (var element in item.Value)
                        {
                            if (element != null)
                            {
                                element.transform.SetParent(transform);
                            }
                        }
                    }
                }
            }
            CurShowPlaneType = _Key;
            m_HasShownPlaneType = true;
        }
    }
}
