/*
 * Plane picker driven by drag and click that moves a BUIHangarPlaneContentCtrlCom one cell at a
 * time. Data arrives through InitBaseMoudle, is filtered to SelectUIElementData, and goes to the
 * content control with the viewable count from Awake. Drag direction or click side chooses left or
 * right. DragInterval throttles input through the shared mLastDragInterval timestamp.
 * isChangePlane blocks new drags until the move's completion callback clears it and reports MOVED
 * with the new centre DataIndex to the parent window.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

[RequireComponent(typeof(RectTransform))]
public class BUIHangarPlaneSelectMod : BUIBaseModule, IPointerClickHandler, IDragHandler, IBeginDragHandler, IEndDragHandler
{

    public RectTransform ViewRect;
    public RectTransform RefContentEelementTemplate;
    private Vector2 m_DragBeginPos;
    public BUIHangarPlaneContentCtrlCom SelectPlaneCtrl;

    /// <summary>
    /// Viewable cell count: ceil((own width + ViewRect width) / template width). It stays -1 if
    /// either reference is missing.
    /// </summary>
    private int CanBeViewCount = -1;
    private float mLastDragInterval;

    public float DragInterval = 0.5f;
    public List<UIHangarData.SelectUIElementData> ElementsDatas;
    /// <summary>
    /// True from the start of a move until its completion callback; drag checks refuse input while
    /// it is set.
    /// </summary>
    public bool isChangePlane;
    protected override void Awake()
    {
        base.Awake();

        if (ViewRect != null && RefContentEelementTemplate != null)
        {
            float ViewDis = GetComponent<RectTransform>().sizeDelta.x + ViewRect.sizeDelta.x;
            CanBeViewCount = Mathf.CeilToInt(ViewDis / RefContentEelementTemplate.sizeDelta.x);
        }
    }

    public void InitPlaneSelectMod(List<UIHangarData.SelectUIElementData> _ElementsData)
    {
        if (_ElementsData != null)
        {
            ElementsDatas = _ElementsData;
        }
        if (CanBeViewCount < -1)
        {
            base.Awake();
            if (ViewRect != null && RefContentEelementTemplate != null)
            {
                float ViewDis = GetComponent<RectTransform>().sizeDelta.x + ViewRect.sizeDelta.x;
                CanBeViewCount = Mathf.CeilToInt(ViewDis / RefContentEelementTemplate.sizeDelta.x);
            }
        }
        if (ElementsDatas != null && SelectPlaneCtrl != null)
        {
            SelectPlaneCtrl.Init(CanBeViewCount, ElementsDatas);
        }
    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        List<UIHangarData.SelectUIElementData> TmpData = new List<UIHangarData.SelectUIElementData>();
        if (_Data != null)
        {
            foreach (object DataItem in _Data)
            {
                if (DataItem is UIHangarData.SelectUIElementData)
                {
                    TmpData.Add(DataItem as UIHangarData.SelectUIElementData);
                }
            }

            InitPlaneSelectMod(TmpData);
        }
    }

    /// <summary>
    /// Records the start point only for accepted drags; OnEndDrag compares against it.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!IsCanBeDrag(eventData))
        {
            return;
        }
        m_DragBeginPos = eventData.position;
    }

    /// <summary>
    /// Accepts only left-button drags and only when no move is running.
    /// </summary>
    private bool IsCanBeDrag(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return false;
        }
        if (isChangePlane == true)
        {
            return false;
        }
        return true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // The timestamp updates before the drag check, so even a refused drag starts a new
        // DragInterval wait.
        if (Time.time - mLastDragInterval > DragInterval)
        {
            mLastDragInterval = Time.time;

            if (!IsCanBeDrag(eventData))
            {
                return;
            }

            // Only the sign of the horizontal part matters. A drag from (100,50) to (40,60) has a
            // negative dot with right and moves left, and a purely vertical drag moves nothing.
            Vector2 DirDeltaPos = (eventData.position - m_DragBeginPos).normalized;

            float dot = Vector2.Dot(DirDeltaPos, Vector2.right);
            if (dot > 0)
            {
                OnSelectPlane(Vector2.right, 1, 0.5f);
            }
            else if (dot < 0)
            {
                OnSelectPlane(-Vector2.right, 1, 0.5f);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // Click side is measured in world x against this object's position: a click right of
        // centre moves right. The same timestamp as drags gates clicks.
        float DirX = Camera.main.ScreenToWorldPoint(eventData.position).x - transform.position.x;

        if (Time.time - mLastDragInterval > DragInterval)
        {
            mLastDragInterval = Time.time;

            if (DirX > 0)
            {
                OnSelectPlane(Vector2.right, 1, 0.5f);
            }
            else if (DirX < 0)
            {
                OnSelectPlane(-Vector2.right, 1, 0.5f);
            }
        }
    }

    /// <summary>
    /// Runs when the tween ends, after the content has rotated, so CurretSelectElement is the newly
    /// centred plane.
    /// </summary>
    public void OnSelectPlaneFinished()
    {
        if (isChangePlane == true)
        {
            isChangePlane = false;
            if (SelectPlaneCtrl != null && m_ParentWindow != null)
            {
                m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)EN_UI_MOD_SCROLL_HANGAR_PLANE.MOVED, SelectPlaneCtrl.CurretSelectElement.DataIndex, null);
            }
        }
    }

    /// <summary>
    /// Every move passes OnSelectPlaneFinished as the completion callback, which clears
    /// isChangePlane.
    /// </summary>
    public void OnSelectPlane(Vector3 _Dir, int _Distance, float _MoveTime)
    {
        if (SelectPlaneCtrl != null)
        {
            isChangePlane = true;
            SelectPlaneCtrl.Move(OnSelectPlaneFinished, _Dir, _Distance, _MoveTime);
        }
    }

    /// <summary>
    /// Forwards content-control messages, such as the SELECT sent at the end of its Init, to the
    /// parent window; the base handler still runs for every message.
    /// </summary>
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        if ((_Who is BUIHangarPlaneContentCtrlCom) && m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, string.Empty, _HParam, _LParam, _Data);
        }
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }
    
}
