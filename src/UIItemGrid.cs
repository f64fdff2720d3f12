/*
 * Grid of UIItem slots with a price text. Start falls back to its own LayoutGroup. It re-collects
 * the UIItem components below it when the array is empty, the object has no children, or the array
 * length differs from the direct child count.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIItemGrid : MonoBehaviour
{
	/// <summary>布局组</summary>
    public LayoutGroup layoutGroup;
	/// <summary>子对象</summary>
    public UIItem[] children;
    public Text price;

    private uint packId; // 包体id

    void OnEnable()
    {
    }

    void Start()
    {
        if (layoutGroup == null)
        {
            layoutGroup = this.GetComponent<LayoutGroup>();
        }

        // container的child数量改变了，重新刷新容器内孩子个数
        if (children.Length != base.transform.childCount || children.Length == 0 || base.transform.childCount == 0)
            this.children = base.transform.GetComponentsInChildren<UIItem>();
    }

    void Update() { }

    void RefreshGridItem() { }
}
