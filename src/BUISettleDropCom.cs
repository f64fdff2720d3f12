/*
 * Fills a content container with one item cell per entry of a drop group, cloning a prefab cell
 * for each. InitDropItemList first destroys the cells made by the previous call, then builds the
 * new ones and marks the level's highlighted drop when IsShowHighItem is set. Each icon is
 * requested from BResourcesManager and set in a callback whenever it runs, and each loaded sprite
 * is also kept in a dictionary keyed by resource name.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// 结算掉落物品
/// </summary>
public class BUISettleDropCom : MonoBehaviour
{
    public RectTransform ContentRt;
    public BUISettleItem Mod_ItemPrefab;
    public bool IsShowHighItem = false;

    /// <summary>
    /// Cells made by the last call, kept so the next call can destroy them; created on first use.
    /// </summary>
    private List<BUISettleItem> mDropItemList;
    /// <summary>
    /// Loaded icons keyed by resource name; each name is added once.
    /// </summary>
    private Dictionary<string, Sprite> mItemIconDic;
    
	protected virtual void Awake() 
    {

	}

    /// <summary>
    /// 初始化物品展示列表
    /// </summary>
    /// <param name="_ItemGroup"></param>
    public void InitDropItemList(BDItemGroup _ItemGroup)
    {
        // A null group or prefab returns before clearing, so the cells already shown stay.
        if (_ItemGroup == null || Mod_ItemPrefab == null)
        {
            return;
        }
        if (mDropItemList == null)
        {
            mDropItemList = new List<BUISettleItem>();
        }
        if (mItemIconDic == null)
        {
            mItemIconDic = new Dictionary<string, Sprite>();
        }
        if (mDropItemList.Count > 0)
        {
            //清空现有的
            foreach (BUISettleItem _SettleItem in this.mDropItemList)
            {
                // Destroyed Unity objects compare equal to null, so cells already gone are
                // skipped.
                if (_SettleItem == null)
                {
                    continue;
                }
                GameObject.Destroy(_SettleItem.gameObject);
            }
            this.mDropItemList.Clear();
        }

        foreach (BDItemData _Item in _ItemGroup.AsArry)
        {
            var _ItemData = _Item;
            if (_ItemData==null)
            {
                continue;
            }
            BUISettleItem _TmpItem = Instantiate<BUISettleItem>(Mod_ItemPrefab);
            // InitItem below resets the local position, rotation and scale, which places the cell
            // at the container's origin.
            _TmpItem.transform.SetParent(ContentRt);
            _TmpItem.gameObject.SetActive(true);
            _TmpItem.InitItem(_ItemData.ID, _ItemData.Count);
            // Level Data is checked first and BUData is the fallback; the cell whose ID equals
            // highlightdrop is lit and every other cell is hidden.
            if (_TmpItem.HighLightGo != null && IsShowHighItem)
            {
                if (BGCenter.LEVEL.Data != null)
                {
                    _TmpItem.HighLightGo.SetActive(BGCenter.LEVEL.Data.highlightdrop == _ItemData.ID);
                }
                else if (BGCenter.LEVEL.BUData != null)
                {
                    _TmpItem.HighLightGo.SetActive(BGCenter.LEVEL.BUData.highlightdrop == _ItemData.ID);
                }
            }

            // Held in a local so the callback keys the dictionary with this item's resource name.
            string strReso = _ItemData.Info.res;
            BResourcesManager.GetCloneRes("Icon", _ItemData.Info.res, delegate(BResourcesData _Data)
            {
                //设置UI图像
                Sprite _Sprite = _Data.GetRes<Sprite>();
                // Guards against a cell that was destroyed before the icon callback ran.
                if (_Sprite != null && _TmpItem != null)
                {
                    _TmpItem.ItemIconImg.sprite = _Sprite;
                    if (!mItemIconDic.ContainsKey(strReso))
                    {
                        mItemIconDic.Add(strReso, _Sprite);
                    }
                }
            });
            this.mDropItemList.Add(_TmpItem);
        }
    }
}
