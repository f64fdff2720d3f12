/*
 * Holds a template reward item and a content container. InitRewardList creates the tracking list
 * on its first call and, on later calls, destroys every tracked item's GameObject and empties the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BUIComBaseRewardItemList : MonoBehaviour 
{
    public BUIComBaseRewardItem Mod_RewardItem;
    public RectTransform ContentRt;

    protected List<BUIComBaseRewardItem> mRewardItemList;
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public virtual void InitRewardList()
    {
        if (mRewardItemList == null)
        {
            mRewardItemList = new List<BUIComBaseRewardItem>();
        }

        if (mRewardItemList.Count > 0)
        {
            foreach (BUIComBaseRewardItem _Item in mRewardItemList)
            {
                // Destroyed Unity objects compare equal to null, so entries that were already
                // removed are skipped.
                if (_Item == null)
                {
                    continue;
                }
                // Unity's Destroy is deferred to the end of the frame, so the old items still
                // exist until then.
                Destroy(_Item.gameObject);
            }
            mRewardItemList.Clear();
        }
    }
}
