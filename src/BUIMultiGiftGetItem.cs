/*
 * Shows one reward entry inside a gift pack. ShowItem records the item id and count and shows the
 * count. It then loads the icon sprite asynchronously by the resource name that BBase.DEPOT holds
 * for the id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 礼包内容物件
/// </summary>
public class BUIMultiGiftGetItem : MonoBehaviour {

    public int ItemId;                  //物件id
    public int ItemCount;               //物件数量

    public Image ItemIconImg;           //图标
    public Text ItemCountTx;            //数量

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ShowItem(int _ItemId,int _ItemCount)
    {
        ItemId = _ItemId;
        ItemCount = _ItemCount;

        if (ItemCountTx != null)
        {
            ItemCountTx.text = _ItemCount.ToString();
        }

        if (ItemIconImg != null)
        {
            // The sprite is assigned in the callback, so the icon keeps its previous sprite until
            // loading finishes, and keeps it if nothing loads.
            BResourcesManager.GetCloneRes("Icon", BBase.DEPOT.GetItemInfoById(ItemId).res, (_ResData) =>
            {
                if (_ResData != null)
                {
                    Sprite tmpSprite = _ResData.GetRes<Sprite>();
                    if (tmpSprite != null)
                    {
                        ItemIconImg.sprite = tmpSprite;
                    }
                }
            });
        }

        if (!gameObject.activeInHierarchy)
            gameObject.SetActive(true);
        // Resetting local rotation, position and scale makes a clone placed with SetParent sit at
        // its parent's origin at unit size.
        transform.localEulerAngles = Vector3.zero;
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;
    }
}
