// Stand-in for Unity UI layout and canvas parts (UnityEngine.UI): ScrollRect, layout groups, fitters, LayoutElement, CanvasScaler, GraphicRaycaster.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour
    {
        [SerializeField] RectTransform m_Content;
        [SerializeField] RectTransform m_Viewport;

        protected ScrollRect() { }

        public RectTransform content { get { return m_Content; } set { m_Content = value; } }
        public RectTransform viewport { get { return m_Viewport; } set { m_Viewport = value; } }
        public float horizontalNormalizedPosition { get { return GetNormalizedPosition(0); } set { SetNormalizedPosition(value, 0); } }

        RectTransform viewRect { get { return m_Viewport != null ? m_Viewport : transform as RectTransform; } }

        // The content's and the view's extent along an axis, in the view's local space.
        void GetBounds(int axis, out float viewMin, out float viewSize, out float contentMin, out float contentSize)
        {
            Rect vr = viewRect.rect;
            viewMin = axis == 0 ? vr.xMin : vr.yMin;
            viewSize = axis == 0 ? vr.width : vr.height;
            Vector3[] corners = new Vector3[4];
            m_Content.GetWorldCorners(corners);
            float lo = float.PositiveInfinity, hi = float.NegativeInfinity;
            foreach (Vector3 c in corners)
            {
                float v = viewRect.InverseTransformPoint(c)[axis];
                lo = Math.Min(lo, v);
                hi = Math.Max(hi, v);
            }
            contentMin = lo;
            contentSize = hi - lo;
        }

        // 0 when the content's start edge meets the view's, 1 when its end edge does.
        float GetNormalizedPosition(int axis)
        {
            if (m_Content == null || viewRect == null) return 0f;
            float viewMin, viewSize, contentMin, contentSize;
            GetBounds(axis, out viewMin, out viewSize, out contentMin, out contentSize);
            if (contentSize <= viewSize || Mathf.Approximately(contentSize, viewSize)) return viewMin > contentMin ? 1f : 0f;
            return (viewMin - contentMin) / (contentSize - viewSize);
        }

        void SetNormalizedPosition(float value, int axis)
        {
            if (m_Content == null || viewRect == null) return;
            float viewMin, viewSize, contentMin, contentSize;
            GetBounds(axis, out viewMin, out viewSize, out contentMin, out contentSize);
            float wantedMin = viewMin - value * (contentSize - viewSize);
            Vector3 p = m_Content.localPosition;
            float np = p[axis] + wantedMin - contentMin;
            if (Math.Abs(p[axis] - np) <= 0.01f) return;
            p[axis] = np;
            m_Content.localPosition = p;
        }
    }

    /// <summary>
    /// Unity's layout groups set the positions and sizes of their children. These only store their
    /// settings, so children stay where they are put.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour
    {
        protected LayoutGroup() { }
    }

    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        [SerializeField] protected float m_Spacing;
        public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        protected HorizontalLayoutGroup() { }
    }

    public class GridLayoutGroup : LayoutGroup
    {
        protected GridLayoutGroup() { }
    }

    /// <summary>
    /// Unity's ContentSizeFitter resizes its RectTransform to fit its content; this one never
    /// changes any size.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour
    {
        protected ContentSizeFitter() { }
    }

    // -1 means "not set", as in Unity.
    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour
    {
        [SerializeField] float m_MinWidth = -1f;
        [SerializeField] float m_MinHeight = -1f;
        [SerializeField] float m_PreferredHeight = -1f;

        protected LayoutElement() { }

        public virtual float minWidth { get { return m_MinWidth; } set { m_MinWidth = value; } }
        public virtual float minHeight { get { return m_MinHeight; } set { m_MinHeight = value; } }
        public virtual float preferredHeight { get { return m_PreferredHeight; } set { m_PreferredHeight = value; } }
    }

    /// <summary>
    /// Neither this nor GraphicRaycaster does any work here. Unity's CanvasScaler rescales the
    /// canvas to the screen, and its GraphicRaycaster finds the graphics under a pointer.
    /// </summary>
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : UIBehaviour
    {
        protected CanvasScaler() { }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
        protected GraphicRaycaster() { }
    }
}
