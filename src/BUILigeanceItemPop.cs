/*
 * Popup that lists a gift's items as BUILigeanceItem slots in a grid. CreateItem shows the popup
 * and fills one slot per item. It reuses slots in ItemList by index and clones ItemMod only when
 * the list runs short. HideItem deactivates every slot and the popup, so the pool only grows to
 * the longest list shown.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BUILigeanceItemPop : MonoBehaviour {
    public BUILigeanceWindow m_Owner;
    public BUILigeanceItem m_ItemMod;
    public GridLayoutGroup m_Grop;
    private List<BUILigeanceItem> m_List;
    public BUILigeanceWindow Owner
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
    public BUILigeanceItem ItemMod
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
    public GridLayoutGroup Grop
    {
        get
        {
            return m_Grop;
        }
        set
        {
            m_Grop = value;
        }
    }
    public List<BUILigeanceItem> ItemList
    {
        get
        {
            return m_List;
        }
        set
        {
            m_List = value;
        }
    }
    void Awake()
    {
        if (Owner == null)
        {
            Owner = GetComponentInParent<BUILigeanceWindow>();
        }
        if (ItemMod == null)
        {
            Debug.LogError("没有物品预制体");
        }
        if (Grop == null)
        {
            Grop = GetComponentInChildren<GridLayoutGroup>();
        }
        if (ItemList == null)
        {
            ItemList = new List<BUILigeanceItem>();
        }
    }

    void Start()
    {
        OnInit();
    }

    //初始化操作
    public void OnInit()
    {
        // Called from Start, so the popup starts hidden. Start runs only once, so later
        // activations do not hide it again.
        gameObject.SetActive(false);
    }
    //创建礼包预制体
    public void CreateItem(List<BGiftData.ItemData> _List)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < _List.Count; i++)
        {
            // Each item's depot info supplies the icon name through res.
            BDItemInfo tmpInfo = BBase.DEPOT.GetItemInfoById(_List[i].ID);
            // A first call with 3 items clones 3 slots. A later call with 2 items reactivates and
            // refreshes slots 0 and 1 but leaves slot 2 as it was, which is why HideItem should
            // run in between.
            if (i >= ItemList.Count)
            {
                BUILigeanceItem tmpItem = Instantiate(ItemMod) as BUILigeanceItem;
                // Setting parent keeps the world placement, so position, rotation and scale are
                // reset afterwards, and the GridLayoutGroup then places the slot.
                tmpItem.transform.parent = Grop.transform;
                tmpItem.transform.position = Vector3.zero;
                tmpItem.transform.rotation = Quaternion.Euler(Vector3.zero);
                tmpItem.transform.localScale = Vector3.one;
                tmpItem.UpInfo(tmpInfo.res, _List[i].Count.ToString());
                ItemList.Add(tmpItem);
            }
            else
            {
                ItemList[i].gameObject.SetActive(true);
                ItemList[i].UpInfo(tmpInfo.res, _List[i].Count.ToString());
            }
        }
    }
    public void HideItem()
    {
        foreach (BUILigeanceItem item in ItemList)
        {
            item.gameObject.SetActive(false);
        }
        OnInit();
    }
}
