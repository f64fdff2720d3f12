/*
 * Lets a UI element follow the pointer while dragged and returns it to its parent's origin when
 * released; Drop swaps it between slots. During a drag, a temporary CanvasGroup stops the element
 * blocking raycasts, so the drop target beneath it can receive the pointer.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Drag : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{

    // 拖动时所需要遮罩
    private CanvasGroup group;

    void OnEnable()
    {

    }

    public void OnBeginDrag(PointerEventData _data)
    {
        // 拖动时，添加CanvasGroup组件屏蔽射线检测
        group = this.gameObject.AddComponent<CanvasGroup>();
        group.blocksRaycasts = false;

        // 拖动时，让窗口最上层显示
        this.transform.parent.parent.SetAsLastSibling();

        this.SetPosition(_data);
    }

    public void OnDrag(PointerEventData _data)
    {
        this.SetPosition(_data);
    }

    public void OnEndDrag(PointerEventData _data)
    {
        // The EventSystem runs OnDrop before OnEndDrag, so zeroing localPosition here centres the
        // element in whichever parent it ends up in.
        this.transform.localPosition = Vector3.zero;
        this.transform.SetAsFirstSibling(); 

        // 执行完一次拖动，需要销毁遮罩
        GameObject.Destroy(this.group);
    }

    /// <summary>
    /// 设置拖动时图片位置
    /// </summary>
    /// <param name="_data"></param>
    private void SetPosition(PointerEventData _data)
    {
        var tempVp = Vector3.zero;
        RectTransform rtf = null;
        // Uses the direct parent as the reference plane. Otherwise it falls back to
        // GetComponentInParent, which also checks this object itself.
        if (transform.parent as RectTransform != null)
        {
            rtf = transform.parent as RectTransform;
        }
        else
        {
            rtf = transform.GetComponentInParent<RectTransform>();
        }

        // If the screen point does not hit the rectangle's plane, the element stays where it was.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rtf, _data.position, _data.enterEventCamera, out tempVp))
        {
            this.transform.position = tempVp;
        }
    }
}
