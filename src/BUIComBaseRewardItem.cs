/*
 * Shows one reward entry. It looks up the item info by id, writes a shortened count, moves itself
 * under _Parent with a reset local transform, and loads the icon sprite, which is assigned in a
 * callback.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BUIComBaseRewardItem : MonoBehaviour 
{
    public int ItemId;
    public int ItemCount;
    public Image ItemIconImg;
    public Text ItemCountTx;

    protected BDItemInfo mItemInfo;

	public virtual void InitItem(Transform _Parent, int _Id, int _Count)
    {
        mItemInfo = BBase.DEPOT.GetItemInfoById(_Id);
        ItemId = _Id;
        ItemCount = _Count;
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
        if (ItemCountTx != null)
        {
            ItemCountTx.text = FormatItemCount(ItemCount);
        }

        // After reparenting, the local rotation, position and scale are reset, so the item sits at
        // the parent's origin at unit size.
        transform.SetParent(_Parent);
        transform.localEulerAngles = Vector3.zero;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
        // The icon is assigned inside the callback, and only when both the sprite and ItemIconImg
        // exist.
        BResourcesManager.GetCloneRes("Icon", mItemInfo.res, (_Data) =>
        {
            Sprite sp = _Data.GetRes<Sprite>();
            if (sp != null && ItemIconImg != null)
            {
                ItemIconImg.sprite = sp;
            }
        });
    }

    /// <summary>
    /// Counts longer than four digits are shown in units of ten thousand with one decimal, cut off
    /// and not rounded. For example 123456 becomes "12" and "3456", then "3", giving "12.3W". 9999
    /// stays "9999".
    /// </summary>
    public string FormatItemCount(int _ItemCount)
    {
        string _Str = string.Empty;
        if (_ItemCount.ToString().Length > 4)
        {
            string str1 = _ItemCount.ToString().Remove(_ItemCount.ToString().Length - 4);
            string str2 = _ItemCount.ToString().Substring(_ItemCount.ToString().Length - 4);
            str2 = str2.Substring(0, str2.Length - 3);
            _Str = str1 + "." + str2 + "W";
        }
        else
        {
            _Str = _ItemCount.ToString();
        }
        return _Str;
    }
}
