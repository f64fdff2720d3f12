/*
 * Single slot in the hangar plane strip that shows a plane sprite and keeps its data index and
 * type id. A null data entry turns it into a placeholder.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class BUIHangarPlaneSelectElement : MonoBehaviour
{

    public Sprite DefaultSprite;

    public int DataIndex;
    public Image CurShowImage;
    public int TypeID;
    
    public float WMinSize = 80f;
    public float HMinSize = 80f;

    /// <summary>
    /// Null data gives DefaultSprite and -1 for both ids, which marks a placeholder slot.
    /// </summary>
    public void Init(UIHangarData.SelectUIElementData _Data)
    {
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
            CurShowImage.sprite = DefaultSprite;
            TypeID = -1;
            DataIndex = -1;
        }

        // Each call adds another LayoutElement whose minimum size makes the horizontal layout give
        // the slot at least WMinSize by HMinSize.
        LayoutElement ElementT = gameObject.AddComponent<LayoutElement>();
        ElementT.minHeight = HMinSize;
        ElementT.minWidth = WMinSize;
        ElementT.useGUILayout = true;
    }
}
