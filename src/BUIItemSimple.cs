/*
 * Shows one item's count. Start hides the object when ItemCount is zero or less. Show reads the
 * count of ItemId from a group and either replaces the total (_clear) or adds to it. A null or
 * empty group, or a zero count, leaves the display unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIItemSimple : MonoBehaviour
{
    public int ItemId = 0;
    public int ItemCount = 0;
    //Image背景Icon
    public Image ItemIconImg;
    public BUIRockNum_Text ItemCountTx;

    //-----------------------内部函数-------------------------
    // Use this for initialization
    void Awake()
    {
    }

    void Start()
    {
        if (ItemCount <= 0)
        {
            gameObject.SetActive(false);
        }
        // The number is still set while the object is hidden, so the value is ready if it is shown
        // later.
        ItemCountTx.Num = ItemCount;
    }

    public void Show(BDItemGroup _group, bool _clear)
    {
        if (_group == null || _group.Count < 1)
        {
            return;
        }
        var _cnt = _group.GetItemCount(ItemId);
        if (_cnt > 0)
        {
            if (_clear)
            {
                ItemCount = _cnt;
            }
            else
            {
                ItemCount += _cnt;
            }
            ItemCountTx.Num = ItemCount;
            gameObject.SetActive(ItemCount > 0);
        }
    }
}
