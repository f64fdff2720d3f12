/*
 * Holds one carousel cell: its image, data index and type ID, taken from a SelectUIElementData,
 * plus a LayoutElement that gives the cell a minimum size in the horizontal layout.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 飞机列表滚动中某个元素的功能
/// </summary>
public class BUIHangarPlaneScrollElement : MonoBehaviour
{
    /// <summary>
    /// 用于滚动类型改变的时候曾时间来显示之前的飞机类型
    /// </summary>
    public Sprite DefaultSprite;

    /// <summary>
    /// 数据的索引
    /// </summary>
    public int DataIndex = 0;

    /// <summary>
    /// 当前显示的图片
    /// </summary>
    public Image CurShowImage;

    /// <summary>
    /// 类型
    /// </summary>
    public int TypeID = 0;

    /// <summary>
    /// Minimum width and height written to the LayoutElement added in Init.
    /// </summary>
    public float WMinSize = 80;
    public float HMinSize = 80f;

    /// <summary>
    /// 更新显示的数据信息
    /// </summary>
    /// <param name="_Data"></param>
    public void Init(UIHangarData.SelectUIElementData _Data)
    {
        // Falls back to an Image on the same object when none is assigned.
        if (CurShowImage == null)
        {
            CurShowImage = GetComponent<Image>();
        }

        if (_Data != null)
        {
            CurShowImage.sprite = _Data.CurUseSprite;
            TypeID = _Data.TypeIndex;
            DataIndex = _Data.Index;
        }
        else
        {
            // Null data shows DefaultSprite and marks both TypeID and DataIndex as -1.
            CurShowImage.sprite = DefaultSprite;
            TypeID = -1;
            DataIndex = -1;
        }

        // Each call adds a new LayoutElement, so the layout gives this cell at least WMinSize by
        // HMinSize.
        LayoutElement _Emt = gameObject.AddComponent<LayoutElement>();
        _Emt.minHeight = HMinSize;
        _Emt.minWidth = WMinSize;
        _Emt.useGUILayout = true;
    }
}
