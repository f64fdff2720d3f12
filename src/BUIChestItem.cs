/*
 * Fills a chest's item slots from gift data. UpInfo takes the chest index from the owner's Who,
 * reads that chest's GiftID from CurPrograssManager.ChestMsgList, and looks up the item list in
 * BBase.GiftCenter.GiftDic. Item names and sprite names come from BBase.DEPOT by item ID.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class BUIChestItem : MonoBehaviour
{
    public BUIChestItemPoP m_Owner;
    public BUIChestIcon[] m_Icons;
    public int m_Index;

    #region 属性
    public BUIChestItemPoP Owner
    {
        get
        {
            return m_Owner;
        }
        set
        {
            m_Owner = value;
        }
    }

    public BUIChestIcon[] ChestIcons
    {
        get { return m_Icons; }
        set { m_Icons = value; }
    }

    public int ChestIndex
    {
        get { return m_Index; }
        set { m_Index = value; }
    }
    #endregion

    void Awake()
    {
        if (ChestIcons.Length <= 0)
        {
            ChestIcons = GetComponentsInChildren<BUIChestIcon>();
        }
    }

    void Start()
    {
        if (ChestIcons.Length <= 0)
        {
            ChestIcons = GetComponentsInChildren<BUIChestIcon>();
        }
    }

    public void UpInfo()
    {
        if (Owner == null)
        {
            return;
        }

        // The index is copied from the owner each time, so the slots always follow whichever chest
        // the owner currently has selected.
        ChestIndex = Owner.Who.ChestIndex;

        List<BGiftData.ItemData> _Datas = BBase.GiftCenter.GiftDic[Owner.Who.CurPrograssManager.ChestMsgList[ChestIndex].GiftID];

        // Every slot is hidden first, and then the first _Datas.Count slots are shown. For
        // example, 3 items and 5 slots show slots 0 to 2 and leave 3 and 4 hidden.
        foreach (var item in ChestIcons)
        {
            item.gameObject.SetActive(false);
        }

        // There must be at least as many slots as items; an extra item would index past the end of
        // ChestIcons.
        for (int i = 0; i < _Datas.Count; i++)
        {
            ChestIcons[i].gameObject.SetActive(true);
            ChestIcons[i].UpInfo(BBase.DEPOT.GetItemInfoById(_Datas[i].ID).res, _Datas[i].Count.ToString(), BBase.DEPOT.GetItemInfoById(_Datas[i].ID).name);
        }
    }
}
