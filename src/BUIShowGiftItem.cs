/*
 * Lists a gift's contents under this object. In Start, if a parent BUISingleGift is found, it runs
 * CreateItem. CreateItem reads Owner.Item.item as a ';'-separated item group and clones GiftItem
 * for each entry, one every 0.1 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BUIShowGiftItem : MonoBehaviour {
    public BUISingleGift m_Owner;
    public BUIGiftItem m_Item;

    public BUISingleGift Owner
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
    public BUIGiftItem GiftItem
    {
        get
        {
            return m_Item;
        }
        set
        {
            m_Item = value;
        }
    }

    void Awake()
    {
        if (Owner == null)
        {
            Owner = GetComponentInParent<BUISingleGift>();
        }
        if (GiftItem == null)
        {
            Debug.LogError("没有物品预制体");
        }
    }

    void Start()
    {
        if (Owner != null)
        {
            StartCoroutine(CreateItem());
        }
    }

    public IEnumerator CreateItem()
    {
        // The first slot appears after 0.1 seconds. With 3 entries the coroutine waits four times,
        // about 0.4 seconds in total, and a null entry still costs its 0.1-second wait.
        yield return new WaitForSeconds(0.1f);
        BDItemGroup tmpItem = BDItemGroup.CreateFromStr(Owner.Item.item, ';');
        BDItemData[] tmpData = tmpItem.AsArry;
        for (int i = 0; i < tmpData.Length; i++)
        {
            if (tmpData[i] != null)
            {
                BUIGiftItem tmpGiftItem = Instantiate(GiftItem) as BUIGiftItem;
                // Assigning parent keeps the world position; only rotation and scale are reset
                // here.
                tmpGiftItem.transform.parent = transform;
                tmpGiftItem.transform.rotation = Quaternion.Euler(Vector3.zero);
                tmpGiftItem.transform.localScale = Vector3.one;
                tmpGiftItem.UpInfo(
                    tmpData[i].Info.res,
                    tmpData[i].Count.ToString(),
                    tmpData[i].Info.name
                    );
            }
            yield return new WaitForSeconds(0.1f);
        }
    }
}
