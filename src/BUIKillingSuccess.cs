/*
 * Drives the success result screen of a killing-mode level. Each time it is enabled, it destroys
 * the previous reward items and rebuilds one item per reward under ContentRt, taking the rewards
 * from the current map level's drop string. Icons load asynchronously into the items and a
 * name-keyed sprite cache. The restart and return buttons reset or exit the game and play their
 * sounds.
 */
using UnityEngine;
using NL.U3D.UI;
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;
using UnityEngine.UI;

public class BUIKillingSuccess : DeskTop {

	public RectTransform ContentRt;
	public BUISettleItem	Mod_ItemPrefab;
	public ICSoundEFF Mod_SE_Click;
	public ICSoundEFF Mod_SE_Return;

	private List<BUISettleItem> mItemList;
	private Dictionary<string, Sprite> mItemIconDic;

    void OnEnable(){
		InitRewardItems();
    }
	void Start () {
	
	}
	void Update () {
	
	}
	
    public void OnRestartBt(){
       
        BGCenter.GameReset();
        BGLevel.NOWLEVEL = BMapKilling.Instance.CurrentLeve;
		if(Mod_SE_Click != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
		}
		
    }
	
    public void OnReturnBt(){
       
        BGCenter.Exit();
		if(Mod_SE_Return != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_Return);
		}
    }

	private void InitRewardItems(){
		if(Mod_ItemPrefab == null && ContentRt == null){
			return;
		}
		if(mItemList == null){
			mItemList = new List<BUISettleItem>();
		}
		if(mItemIconDic == null){
			mItemIconDic = new Dictionary<string, Sprite>();
		}
		if(mItemList.Count > 0){
			foreach(var tmpInstancedItem in mItemList){
				if(tmpInstancedItem == null){
					continue;
				}
				Destroy(tmpInstancedItem.gameObject);
			}
			mItemList.Clear();
		}
		// Rewards come from BBase.MAP's record for its current level, with the drop string parsed
		// using ';'. With no record or an empty drop string, the list stays empty after the old
		// items are destroyed.
		BMLevel tmpLevel = BBase.MAP.GetLevelInfoById(BBase.MAP.CurrentLeve);
		if(tmpLevel != null && !string.IsNullOrEmpty(tmpLevel.drop)){
			BDItemGroup tmpDrop = BDItemGroup.CreateFromStr(tmpLevel.drop, ';');
			if(tmpDrop != null){
				foreach(var tmpReward in tmpDrop.AsArry){
					if(tmpReward == null){
						continue;
					}
					BUISettleItem tmpItem = Instantiate(Mod_ItemPrefab);
					if(tmpItem != null){
						tmpItem.gameObject.SetActive(true);
						tmpItem.InitItem(tmpReward.ID, tmpReward.Count);
						BResourcesManager.GetCloneRes("Icon", tmpReward.Info.res, (BResourcesData _Data) => {
							Sprite tmpIcon = _Data.GetRes<Sprite>();
							if(tmpIcon != null && tmpItem != null){
								tmpItem.ItemIconImg.sprite = tmpIcon;
								if(!mItemIconDic.ContainsKey(tmpReward.Info.res)){
									mItemIconDic.Add(tmpReward.Info.res, tmpIcon);
								}
							}
						});
						mItemList.Add(tmpItem);
						tmpItem.gameObject.transform.SetParent(ContentRt);
					}
				}
			}
		}
	}
}
