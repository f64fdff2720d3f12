/*
 * One rank band of a ranking reward list. In Start, if a parent BUIRankItemPop was found, it gets
 * a gift ID for the band in RankState from BBase.SDKCenter.GInfo. It then fetches that gift's
 * items from BBase.GiftCenter and builds a BUIRankItem from ItemMod for each one under ItemGrid.
 * Slots are created fresh and are not kept in any list.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class BUIRankBar : MonoBehaviour {
    [SerializeField]
    private BUIRankItemPop m_Owner;
    [SerializeField]
    private BUIRankItem m_ItemMod;
    [SerializeField]
    private GridLayoutGroup m_Grid;
    [SerializeField]
    private BUIRankState m_State;
    [SerializeField]
    private int m_GiftID;
    public BUIRankItemPop Owner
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
    public BUIRankItem ItemMod
    {
        get
        {
            return m_ItemMod;
        }
        set
        {
            m_ItemMod = value;
        }
    }
    public GridLayoutGroup ItemGrid
    {
        get
        {
            return m_Grid;
        }
        set
        {
            m_Grid = value;
        }
    }
    public BUIRankState RankState
    {
        get
        {
            return m_State;
        }
        set
        {
            m_State = value;
        }
    }
    public int GiftID
    {
        get
        {
            return m_GiftID;
        }
        set
        {
            m_GiftID = value;
        }
    }
    void Awake()
    {
        if (Owner == null)
        {
            Owner = GetComponentInParent<BUIRankItemPop>();
        }
        if (ItemMod == null)
        {
            Debug.LogError("没有物品预制体");
        }
        if (ItemGrid == null)
        {
            ItemGrid = GetComponentInChildren<GridLayoutGroup>();
        }
    }
    void Start()
    {
        if (Owner != null)
        {
            SwitchRank();
        }
    }
    private void SwitchRank()
    {
        // Each state passes the first rank of its band, always with "1" as the first argument:
        // rnr4_20 passes 4 and rnr21_100 passes 21. A state not listed keeps the serialized
        // m_GiftID, so a value set in the inspector is used as is.
        switch (RankState)
        {
            case BUIRankState.rnr1:
                GiftID = BBase.SDKCenter.GInfo("1",
                    1);
                break;
            case BUIRankState.rnr2:
                GiftID = BBase.SDKCenter.GInfo("1",
                    2);
                break;
            case BUIRankState.rnr3:
                GiftID = BBase.SDKCenter.GInfo("1",
                    3);
                break;
            case BUIRankState.rnr4_20:
                GiftID = BBase.SDKCenter.GInfo("1",
                    4);
                break;
            case BUIRankState.rnr21_100:
                GiftID = BBase.SDKCenter.GInfo("1",
                    21);
                break;
            case BUIRankState.rnr101_200:
                GiftID = BBase.SDKCenter.GInfo("1",
                    101);
                break;
            case BUIRankState.rnr201_300:
                GiftID = BBase.SDKCenter.GInfo("1",
                    201);
                break;
            case BUIRankState.rnr301_400:
                GiftID = BBase.SDKCenter.GInfo("1",
                    301);
                break;
            default:
                break;
        }
        // A gift ID of zero or less builds nothing, leaving the grid empty.
        if (GiftID > 0)
        {
            List<BGiftData.ItemData> items = BBase.GiftCenter.GetGift(GiftID);
            foreach (BGiftData.ItemData item in items)
            {
                BUIRankItem iItem = Instantiate(ItemMod) as BUIRankItem;
                // Clones copy the active state of ItemMod, so each one is switched on explicitly.
                // SetParent keeps the world placement, so local rotation, position and scale are
                // reset afterwards.
                iItem.gameObject.SetActive(true);
                iItem.transform.SetParent(ItemGrid.transform);
                iItem.transform.localRotation = Quaternion.identity;
                iItem.transform.localPosition = Vector3.zero;
                iItem.transform.localScale = Vector3.one;
                // Item info is looked up in the depot by ID; its res field is the icon name handed
                // to the slot.
                BDItemInfo tmpInfo = BBase.DEPOT.GetItemInfoById(item.ID);
                iItem.UpInfo(tmpInfo.res, item.Count.ToString());
            }
        }
    }
}
