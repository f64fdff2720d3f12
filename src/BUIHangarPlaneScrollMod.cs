/*
 * Plane picker driven by left and right arrow buttons that scrolls a
 * BUIHangarPlaneScrollContentCtrlCom. Element data comes from InitBaseMoudle, is filtered to
 * SelectUIElementData entries, and goes to the content control with the viewable count worked out
 * in Awake. Each arrow press sets isChangePlane, plays the button sound and starts a one-cell
 * move. It passes OnSelectPlaneMove and OnSelectPlaneFinished as callbacks that report MOVING and
 * MOVED to the parent window. Component messages from the content control are forwarded to the
 * parent window as if sent by this module.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class BUIHangarPlaneScrollMod : BUIBaseModule, IPointerClickHandler
{
    public RectTransform ViewRect;
    public RectTransform RefContentEelementTemplate;
    private Vector2 m_DragBeginPos;
    public BUIHangarPlaneScrollContentCtrlCom ScrollPlaneCtrl;
    /// <summary>
    /// Cells needed to cover this rect plus ViewRect: widths 600 + 400 over a 150 template give
    /// ceil(6.67) = 7. It stays -1 when either reference is missing.
    /// </summary>
    private int CanBeViewCount = -1;
    private float mLastDragInterval;
    public float DragInterval = 0.5f;
    public List<UIHangarData.SelectUIElementData> ElementsDatas;
    public bool isChangePlane;

    public Button ArrowLeftBtn;
    public Button ArrowRightBtn;
    public ICSoundEFF Mod_SE_NormalBtn;


    protected override void Awake()
    {
        base.Awake();

        if (ViewRect != null && RefContentEelementTemplate != null)
        {
            float ViewDis = GetComponent<RectTransform>().sizeDelta.x + ViewRect.sizeDelta.x;
            CanBeViewCount = Mathf.CeilToInt(ViewDis / RefContentEelementTemplate.sizeDelta.x);
        }
    }

    /// <summary>
    /// A null list keeps the earlier ElementsDatas, so a re-init reuses the previous data.
    /// </summary>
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
        if (ElementsDatas != null && ScrollPlaneCtrl != null)
        {
            ScrollPlaneCtrl.Init(CanBeViewCount, ElementsDatas);
        }
    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // Non-element entries in _Data are dropped. A null _Data skips init, while a _Data with no
        // matching entries inits with an empty list.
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


    public void OnPointerClick(PointerEventData eventData)
    {
        
    }

    /// <summary>
    /// Presses are ignored while a move is running, so moves never stack.
    /// </summary>
    public void OnClickArrowLeftBt()
    {
        if (isChangePlane == true)
        {
            return;
        }

        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }
        OnSelectPlane(Vector2.left, 1, 0.5f);
    }

    public void OnClickArrowRightBt()
    {
        if (isChangePlane == true)
        {
            return;
        }

        if (Mod_SE_NormalBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
        }
        OnSelectPlane(Vector2.right, 1, 0.5f);
    }

    /// <summary>
    /// Reports MOVING only while a change is in progress.
    /// </summary>
    public void OnSelectPlaneMove()
    {
        if (isChangePlane == true)
        {
            if (ScrollPlaneCtrl != null && m_ParentWindow != null)
            {
                m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)EN_UI_MOD_SCROLL_HANGAR_PLANE.MOVING, 0, null);
            }
        }
    }

    /// <summary>
    /// Clears the in-progress flag before reporting MOVED with the new centre element's DataIndex.
    /// </summary>
    public void OnSelectPlaneFinished()
    {
        if (isChangePlane == true)
        {
            isChangePlane = false;
            if (ScrollPlaneCtrl != null && m_ParentWindow != null)
            {
                m_ParentWindow.OnUIModuleCall(this, string.Empty, (int)EN_UI_MOD_SCROLL_HANGAR_PLANE.MOVED, ScrollPlaneCtrl.CurretSelectElement.DataIndex, null);
            }
        }
    }

    /// <summary>
    /// The flag is set before Move starts and stays set until OnSelectPlaneFinished clears it.
    /// </summary>
    public void OnSelectPlane(Vector3 _Dir, int _Distance, float _MoveTime)
    {
        if (ScrollPlaneCtrl != null)
        {
            isChangePlane = true;
            ScrollPlaneCtrl.Move(OnSelectPlaneMove, OnSelectPlaneFinished, _Dir, _Distance, _MoveTime);
        }
    }

    /// <summary>
    /// Messages from the content control go to the parent window with this module as sender; every
    /// message also reaches the base handler.
    /// </summary>
    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        if ((_Who is BUIHangarPlaneScrollContentCtrlCom) && m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, string.Empty, _HParam, _LParam, _Data);
        }
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }
    
}
