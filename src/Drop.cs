/*
 * Drop target for Drag items held in toggle slots. On a drop it swaps the dragged item with this
 * slot's own Drag child by exchanging their parents. It then passes the selected state so that
 * selection follows the item that was selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Drop : MonoBehaviour, IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    void OnEnable()
    {
    }

    // 拖动结束放置在Toggle内，触发此方法
    public void OnDrop(PointerEventData _data)
    {
        // This slot needs a Drag child, and both this slot and the source parent need Toggle
        // components that belong to a group.
        if (_data.pointerDrag != null)
        {
            // 获取拖动中的对象
            GameObject sceGO = _data.pointerDrag;

            // 获取当前Toggle组件所含有的Drag脚本
            var drag = this.GetComponentInChildren<Drag>();
            // 获取当前拖动对象的父对象（用于先调换位置）
            var sceTf = sceGO.transform.parent;

            // 设置当前拖动对象为当前Toggle对象的自对象
            sceGO.transform.SetParent(this.transform);
            // 放置目标对象的父对象为开始拖动的对象的父对象（将原位置对调）
            drag.gameObject.transform.SetParent(sceTf);
            // 修正层级
            drag.gameObject.transform.SetAsFirstSibling();
            // 返回原点
            drag.gameObject.transform.localPosition = Vector3.zero;

            // 获取放置的Toggle组件
            Toggle sceToggle = this.gameObject.GetComponent<Toggle>();
            // 获取开始拖动的Toggle组件
            Toggle desToggle = sceTf.gameObject.GetComponent<Toggle>();

            // 选中状态对调
            if (desToggle.isOn == true)
            {
                // The source slot was on, so this slot's toggle is reported to the group as the
                // one switched on. The branch below handles the reverse case.
                sceToggle.group.NotifyToggleOn(sceToggle);
            }
            else if (sceToggle.isOn == true)
            {
                desToggle.group.NotifyToggleOn(desToggle);
            }
        }
    }

    public void OnPointerEnter(PointerEventData _data)
    {
    }

    public void OnPointerExit(PointerEventData _data)
    {
    }
}
