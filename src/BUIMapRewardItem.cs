/*
 * Holds an item id and count for one reward slot and writes the count into its label; the icon is
 * set by the caller.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIMapRewardItem : MonoBehaviour
{
    public int ItemID;
    public int ItemCount;
    public Image ItemIconImg;
    public Text ItemCountTex;

    public void InitItem(int _ItemId , int _ItemCount)
    {
        ItemID = _ItemId;
        ItemCount = _ItemCount;

        if (ItemCountTex != null)
        {
            ItemCountTex.text = string.Format("{0}", _ItemCount); ;
        }
    }
}
