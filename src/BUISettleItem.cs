/*
 * One item cell in a settlement drop list: InitItem stores the item ID and count, writes the count
 * into the text when present, resets the local transform and hides the highlight object.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BUISettleItem : MonoBehaviour
{
    public int ItemId;
    public int ItemCount;

    public Image ItemIconImg;
    public Text ItemCountTx;
    //高亮component
    public GameObject HighLightGo;

    public void InitItem(int _Id, int _Count)
    {
        this.ItemId = _Id;
        this.ItemCount = _Count;
        if (this.ItemCountTx != null)
        {
        this.ItemCountTx.text=this.ItemCount.ToString();
        }
        // Identity rotation, zero position and unit scale put a freshly parented cell at its
        // parent's origin.
        this.transform.localEulerAngles = Vector3.zero;
        this.transform.localPosition = Vector3.zero;
        this.transform.localScale = Vector3.one;
        if (this.HighLightGo != null)
        {
            if (this.HighLightGo.activeInHierarchy)
            {
            this.HighLightGo.SetActive(false);
    }
}
    }
}
