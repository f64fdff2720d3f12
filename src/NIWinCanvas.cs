/*
 * Wraps the Canvas, CanvasGroup, CanvasScaler and GraphicRaycaster on a window's object behind
 * simple properties for alpha, hit testing, visibility and sort order. The components are looked
 * up once, in Awake or on the first property access, whichever comes first. That lets the
 * properties work even when another component calls them before this one has woken. When a
 * component is missing, getters return a neutral value and setters do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The RequireComponent attributes make the editor add these components, so the lookups in Init
/// normally find all four.
/// </summary>
[RequireComponent(typeof(Canvas))]
[RequireComponent(typeof(CanvasGroup))]
[RequireComponent(typeof(CanvasScaler))]
[RequireComponent(typeof(GraphicRaycaster))]
[AddComponentMenu("NFrame/NI/WinCanvas")]
public class NIWinCanvas : MonoBehaviour
{
    protected Canvas mUICanvas = null;
    protected CanvasGroup mUICanvasGroup = null;
    protected CanvasScaler mUICanvasScaler = null;
    protected GraphicRaycaster mUIGraphicRaycaster = null;

    /// <summary>
    /// Guards every property so that Init runs once; only Init sets it.
    /// </summary>
    protected bool mIsInited = false;

    void Awake()
    {
        if (mIsInited == false)
        {
            Init();
        }
    }

    protected void Init()
    {
        // GetComponent searches only this object, not its children.
        mUICanvas = transform.GetComponent<Canvas>();
        mUICanvasGroup = transform.GetComponent<CanvasGroup>();
        mUICanvasScaler = transform.GetComponent<CanvasScaler>();
        mUIGraphicRaycaster = transform.GetComponent<GraphicRaycaster>();

        mIsInited = true;
    }

    public float Alpha
    {
        get
        {
            if (mIsInited == false)
            {
                Init();
            }

            if (mUICanvasGroup != null)
            {
                return mUICanvasGroup.alpha;
            }

            // Without a CanvasGroup, the window reports itself as fully opaque.
            return 1.0f;
        }
        set
        {
            if (mIsInited == false)
            {
                Init();
            }

            if (mUICanvasGroup != null)
            {
                mUICanvasGroup.alpha = value;
            }
        }
    }

    public bool CanvasRayCast
    {
        get
        {
            if (mIsInited == false)
            {
                Init();
            }

            if (mUIGraphicRaycaster != null)
            {
                return mUIGraphicRaycaster.enabled;
            }
            // A missing raycaster reads as enabled, matching the fallback of the CanvasEnable
            // getter.
            return true;
        }
        set
        {
            if (mIsInited == false)
            {
                Init();
            }

            if (mUIGraphicRaycaster != null)
            {
                mUIGraphicRaycaster.enabled = value;
            }
        }
    }

    public bool CanvasEnable
    {
        get
        {
            if (mIsInited == false)
            {
                Init();
            }

            if (mUICanvas != null)
            {
                return mUICanvas.enabled;
            }
            return true;
        }
        set
        {
            if (mIsInited == false)
            {
                Init();
            }

            if (mUICanvas != null)
            {
                mUICanvas.enabled = value;
            }
        }
    }

    public int CanvasSort
    {
        get
        {
            if (mIsInited == false)
            {
                Init();
            }

            if (mUICanvas != null)
            {
                return mUICanvas.sortingOrder;
            }
            return 0;
        }
        set
        {
            if (mIsInited == false)
            {
                Init();
            }

            if (mUICanvas != null)
            {
                // sortingOrder orders this canvas among others in the same sorting layer, and
                // higher values draw on top.
                mUICanvas.sortingOrder = value;
            }
        }
    }
}
