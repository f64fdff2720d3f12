/*
 * Horizontal plane strip that fills the layout with one element per data entry plus placeholder
 * elements, so the chosen plane sits in the centre child slot. Init builds the strip and reports
 * the centre element's DataIndex to the parent module. Move tweens the content one or more cells
 * with DOTween; when the tween ends, ReFreshContent rotates one child from one end to the other
 * and snaps the position back to StartPostion. The strip therefore looks endless while the centre
 * child changes. ShowListWithType swaps sets of elements in and out of the strip by reparenting
 * them under HideRoot.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.Events;

[RequireComponent(typeof(ContentSizeFitter))]
[RequireComponent(typeof(RectTransform))]
[RequireComponent(typeof(HorizontalLayoutGroup))]
public class BUIHangarPlaneContentCtrlCom : BUIBaseComponent
{
    /// <summary>
    /// Odd slot count the strip is padded to; slots with no data become placeholder elements.
    /// </summary>
    private int m_ShowingListMinPlaneCount;
    public BUIHangarPlaneSelectElement RefElement;
    public List<BUIHangarPlaneSelectElement> UIElementList;
    /// <summary>
    /// Keyed element lists used by ShowListWithType; only the list matching the key stays parented
    /// to this strip.
    /// </summary>
    public Dictionary<int, List<BUIHangarPlaneSelectElement>> ShowDic;
    public List<BUIHangarPlaneSelectElement> CurShowElementList;
    public RectTransform HideRoot;

    private RectTransform m_TransRect;
    /// <summary>
    /// Local position captured in Init and restored after every move, so each move starts from the
    /// same place.
    /// </summary>
    private Vector3 StartPostion;
    
    private int CurShowPlaneType = int.MinValue;

    public HorizontalLayoutGroup LayoutControl;
    private int m_CurSelectIndex = -1;

    /// <summary>
    /// The centre child is the selected plane: with 5 children, index 5 / 2 = 2.
    /// </summary>
    public BUIHangarPlaneSelectElement CurretSelectElement
    {
        get
        {
            int CenterChildIndex = m_TransRect.childCount / 2;

            Transform Target = m_TransRect.GetChild(CenterChildIndex);
            if (Target != null)
            {
                return Target.GetComponent<BUIHangarPlaneSelectElement>();

            }
            return null;
        }
    }

    /// <summary>
    /// Width of one slot, taken as the content width divided by the child count: 500 wide with 5
    /// children gives 100.
    /// </summary>
    public float CellWidth
    {
        get
        {
            float Per = m_TransRect.sizeDelta.x / m_TransRect.childCount;
            return Per;
        }
    }

    public void Init(int _PlaneViewCount, List<UIHangarData.SelectUIElementData> _ElementsDatas)
    {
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
            UIElementList = new List<BUIHangarPlaneSelectElement>();
        }
        if (RefElement == null)
        {
            return;
        }

        //当前显示的飞机数量需要为偶数 + 1
        m_ShowingListMinPlaneCount = 2 * Mathf.FloorToInt(_PlaneViewCount / 2f) + 1;
        //确定实际显示的飞机数量
        int ShadowCount = 0;

        int ElementCount = 0;
        if (_ElementsDatas != null)
        {
            // Shortfall of data against the odd slot count: 3 entries in 5 slots give 2
            // placeholders. A negative result creates no placeholders.
            ShadowCount = m_ShowingListMinPlaneCount - _ElementsDatas.Count;
            foreach (UIHangarData.SelectUIElementData ElementDataItem in _ElementsDatas)
            {
                BUIHangarPlaneSelectElement TmpElement = Instantiate<BUIHangarPlaneSelectElement>(RefElement);
                TmpElement.Init(ElementDataItem);
                TmpElement.name = "Plane_" + ElementDataItem.Index;
                TmpElement.transform.SetParent(transform);
                TmpElement.transform.localScale = Vector3.one;
                TmpElement.transform.localPosition = Vector3.zero;
                    
                if (TmpElement.gameObject.activeInHierarchy == false)
                {
                    TmpElement.gameObject.SetActive(true);
                }
                // Elements go alternately to the front and the back, so entry 0 lands in the
                // centre. Adding 0..4 gives the order 4, 2, 0, 1, 3, with entry 0 at centre index
                // 2.
                if (ElementCount % 2 == 0)
                {
                    TmpElement.transform.SetAsFirstSibling();
                }
                else
                {
                    TmpElement.transform.SetAsLastSibling();
                }

                ElementCount++;
                UIElementList.Add(TmpElement);
            }
        }

        // Placeholders continue the same alternation from ElementCount, so they fill the outer
        // ends.
        for (int i = 0; i < ShadowCount; i++)
        {
            BUIHangarPlaneSelectElement TmpElement = Instantiate<BUIHangarPlaneSelectElement>(RefElement);
            TmpElement.Init(null);
            TmpElement.name = "Plane_Shadow";
            TmpElement.transform.SetParent(transform);
            TmpElement.transform.localScale = Vector3.one;
            TmpElement.transform.localPosition = Vector3.zero;
                    
            if (TmpElement.gameObject.activeInHierarchy == false)
            {
                TmpElement.gameObject.SetActive(true);
            }
            if (ElementCount % 2 == 0)
            {
                TmpElement.transform.SetAsFirstSibling();
            }
            else
            {
                TmpElement.transform.SetAsLastSibling();
            }

            ElementCount++;

            UIElementList.Add(TmpElement);
        }

        if (UIElementList != null)
        {
            CurShowElementList = UIElementList;
        }

        if (CurShowElementList != null)
        {
            // Middle index of the shown list, matching the centre child chosen by
            // CurretSelectElement.
            m_CurSelectIndex = CurShowElementList.Count / 2;
        }

        StartPostion = m_TransRect.localPosition;


        if (LayoutControl != null)
        {
            LayoutControl.useGUILayout = true;
        }

        //刷新UI并调整位置应当之后通知父亲刷新选中的飞机信息。

        int TargetId = CurretSelectElement.DataIndex;

        // Reports the centre plane as the selection (SELECT with its DataIndex) so the parent can
        // show its details.
        if (m_ParentModule != null)
        {
            //通知上面，更改当前选中的飞机为此飞机数据
            m_ParentModule.OnComponentCall(this, string.Empty, (int)EN_UI_ELEMENT_SET_HANGAR_PLANE.SELECT, TargetId, null);
        }
    }

    /// <summary>
    /// Offset is direction times distance times CellWidth. The callback runs after ReFreshContent,
    /// so it already sees the new centre element.
    /// </summary>
    public void Move(UnityAction _OnMoveFinished, Vector3 _MoveDir, int _Distance, float _MoveTime)
    {
        Vector3 TargetV3 = m_TransRect.localPosition + _MoveDir * _Distance * CellWidth;
        m_TransRect.DOLocalMove(TargetV3, _MoveTime).OnComplete(() =>
        {
            ReFreshContent(_MoveDir.x);
            _OnMoveFinished.Invoke();
        });
    }

    /// <summary>
    /// Leftward (negative x) moves the first child to the end, rightward moves the last child to
    /// the front, and zero rotates nothing. From 4, 2, 0, 1, 3, a left move gives 2, 0, 1, 3, 4, so
    /// entry 1 becomes the centre.
    /// </summary>
    public void ReFreshContent(float _CurDir)
    {
        if (_CurDir < 0)
        {
            Transform FirstChild = m_TransRect.GetChild(0);
            if (FirstChild != null)
            {
                FirstChild.SetAsLastSibling();
            }
        }
        else if (_CurDir > 0)
        {
            Transform LastChild = m_TransRect.GetChild(m_TransRect.childCount - 1);
            if (LastChild != null)
            {
                LastChild.SetAsFirstSibling();
            }
        }

        // Rebuilds the shown list in the new sibling order.
        CurShowElementList.Clear();
        CurShowElementList.AddRange(GetComponentsInChildren<BUIHangarPlaneSelectElement>());

        // Snapping back after the rotation hides the tween offset, because the rotated children
        // now fill the slots the tween slid into view.
        m_TransRect.localPosition = StartPostion;
    }

    /// <summary>
    /// Repeating the current key does nothing. Nothing changes unless both HideRoot and ShowDic are
    /// set.
    /// </summary>
    public void ShowListWithType(int _Key)
    {
        if (CurShowPlaneType == _Key)
        {
            return;
        }
        if (HideRoot != null && ShowDic != null)
        {
            foreach (KeyValuePair<int, List<BUIHangarPlaneSelectElement>> ShowListItem in ShowDic)
            {
                if (ShowListItem.Key != _Key)
                {
                    if (ShowListItem.Value != null)
                    {
                        foreach (BUIHangarPlaneSelectElement ShowItem in ShowListItem.Value)
                        {
                            if (ShowItem != null)
                            {
                                ShowItem.transform.SetParent(HideRoot);
                            }
                        }
                    }

                }
                else
                {
                    if (ShowListItem.Value != null)
                    {
                        foreach (BUIHangarPlaneSelectElement ShowItem in ShowListItem.Value)
                        {
                            if (ShowItem != null)
                            {
                                ShowItem.transform.SetParent(transform);
                            }
                        }
                    }
                }
            }
            // The key is recorded only after the swap, so an early exit leaves the next call free
            // to retry.
            CurShowPlaneType = _Key;
        }
    }
}
