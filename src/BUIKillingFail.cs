/*
 * Drives the fail result screen of a killing-mode level. Each time it is enabled, it destroys the
 * previous reward items and rebuilds them from the current level's drop group, with at most one
 * reward moved into HighLightItem. It also shows the ultra-enhance price. Buttons exit to the
 * hangar, restart, return, or buy an ultra enhancement. The purchase goes through BuyEnhanceNNBBB
 * with SellBack as the callback, and SellBack applies the enhancement and reports the result. Item
 * icons load asynchronously, and the callbacks fill the sprites and a name-keyed cache.
 */
using UnityEngine;
using NL.U3D.UI;
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;
using UnityEngine.UI;

public class BUIKillingFail : DeskTop {

	public RectTransform ContentRt;
	public BUISettleItem	Mod_ItemPrefab;
	
	public BUISettleItem HighLightItem;
	
	public Text UltraEnhanceDiamCostTex;

	public ICSoundEFF Mod_SE_Click;
	public ICSoundEFF Mod_SE_Return;

	private List<BUISettleItem> mItemList;
	/// <summary>
	/// Sprite cache keyed by icon resource name; the first sprite stored for a name is kept and
	/// later ones are skipped.
	/// </summary>
	private Dictionary<string, Sprite> mItemIconDic;

    void OnEnable(){
		InitRewardItems();
		if(UltraEnhanceDiamCostTex != null){
			// Reads BBase.MY.NowMyRole.NowFighter directly, so a current role and fighter must
			// exist whenever this screen is enabled.
			UltraEnhanceDiamCostTex.text = string.Format("{0}", BBase.MY.NowMyRole.NowFighter.UltraEnhanceRMBCost);
		}
    }
	void Start () {
	
	}
	void Update () {
	
	}

	public void OnJumpHangarWindow(){
		BGCenter.Exit(); 
		BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Hangar;
		if(Mod_SE_Click != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
		}
	}
	
	public void OnUltraEnhanceFighter(){
		if(Mod_SE_Click != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
		}
		BMyFighter tmpFighter = BBase.MY.NowMyRole.NowFighter;
		// The method group binds to whichever SellBack overload matches BuyEnhanceNNBBB's callback
		// type; both overloads do the same work.
		BBase.MY.BuyEnhanceNNBBB(tmpFighter.UltraEnhanceRMBCost, this.SellBack);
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
		// Items from the previous enable are destroyed before rebuilding, so re-enabling does not
		// duplicate rewards; entries already destroyed test as null and are skipped.
		if(mItemList.Count > 0){
			foreach(var tmpInstancedItem in mItemList){
				if(tmpInstancedItem == null){
					continue;
				}
				Destroy(tmpInstancedItem.gameObject);
			}
			mItemList.Clear();
		}
		BDItemGroup tmpDrop = BGCenter.LEVEL.levelDrop[BGlevelDrop.DropType.Drop];
		if (tmpDrop != null) {
			foreach(var tmpReward in tmpDrop.AsArry){
				if(tmpReward == null){
					continue;
				}
				// When BUData exists, its highlightdrop alone decides the highlight, and
				// LEVEL.Data is checked only when BUData is null. A matching reward fills
				// HighLightItem and skips the list through continue; if several rewards share that
				// ID, each later one overwrites HighLightItem.
				if (HighLightItem != null) {
					if (BGCenter.LEVEL.BUData != null) {
						if (BGCenter.LEVEL.BUData.highlightdrop == tmpReward.ID) {
							HighLightItem.gameObject.SetActive(true);
							HighLightItem.InitItem(tmpReward.ID, tmpReward.Count);
							// The icon arrives through a callback, which checks that HighLightItem
							// still exists before assigning the sprite.
							BResourcesManager.GetCloneRes("Icon", tmpReward.Info.res, (BResourcesData _Data) => {
								Sprite tmpIcon = _Data.GetRes<Sprite>();
								if (tmpIcon != null && HighLightItem != null) {
									HighLightItem.ItemIconImg.sprite = tmpIcon;
									if (!mItemIconDic.ContainsKey(tmpReward.Info.res)) {
										mItemIconDic.Add(tmpReward.Info.res, tmpIcon);
									}
								}
							});
							continue;
						}
					} else if ( BGCenter.LEVEL.Data != null && BGCenter.LEVEL.Data.highlightdrop == tmpReward.ID) {
						HighLightItem.gameObject.SetActive(true);
						HighLightItem.InitItem(tmpReward.ID, tmpReward.Count);
						BResourcesManager.GetCloneRes("Icon", tmpReward.Info.res, (BResourcesData _Data) => {
							Sprite tmpIcon = _Data.GetRes<Sprite>();
							if (tmpIcon != null && HighLightItem != null) {
								HighLightItem.ItemIconImg.sprite = tmpIcon;
								if (!mItemIconDic.ContainsKey(tmpReward.Info.res)) {
									mItemIconDic.Add(tmpReward.Info.res, tmpIcon);
								}
							}
						});
						continue;
					}
				}
				BUISettleItem tmpItem = Instantiate(Mod_ItemPrefab);
				if(tmpItem != null){
					tmpItem.gameObject.SetActive(true);
					tmpItem.InitItem(tmpReward.ID, tmpReward.Count);
					BResourcesManager.GetCloneRes("Icon", tmpReward.Info.res, (BResourcesData _Data) => {
						Sprite tmpIcon = _Data.GetRes<Sprite>();
						// Unity's overloaded null test is false for a destroyed object, so an item
						// removed by a later rebuild does not receive the late sprite.
						if(tmpIcon != null && tmpItem != null){
							tmpItem.ItemIconImg.sprite = tmpIcon;
							if(!mItemIconDic.ContainsKey(tmpReward.Info.res)){
								mItemIconDic.Add(tmpReward.Info.res, tmpIcon);
							}
						}
					});
					tmpItem.gameObject.transform.SetParent(ContentRt);
					mItemList.Add(tmpItem);
				}
			}
		}
	}
	
	/// <summary>
	/// The enhancement runs only when the purchase succeeded. BuyResultType values other than the
	/// three listed produce no message.
	/// </summary>
	private void SellBack(PayData _Data, bool _IsSellOK, string _Msg) {
		if (_IsSellOK) {
			var re = BBase.MY.UpgradeCenter.UltraEnhanceFighter(BBase.MY.NowMyRole.NowFighter.PlaneID);
			switch (re) {
			case BuyResultType.brtDataError:
				Debug.LogWarning("DataError");
				break;
			case BuyResultType.brtNoEnoughDiam:
				DTRoot.ROOT.ShowMessage("钻石不足");
				break;
			case BuyResultType.brtSuccess:
				DTRoot.ROOT.ShowMessage("强化成功");
				break;
			}
		}
	}
	
	/// <summary>
	/// Same flow as the other SellBack, for the callback form that reports a success flag and an
	/// item group.
	/// </summary>
	private void SellBack(bool _IsSellOK, BDItemGroup _ig) {
		if (_IsSellOK) {
			var re = BBase.MY.UpgradeCenter.UltraEnhanceFighter(BBase.MY.NowMyRole.NowFighter.PlaneID);
			switch (re) {
			case BuyResultType.brtDataError:
				Debug.LogWarning("DataError");
				break;
			case BuyResultType.brtNoEnoughDiam:
				DTRoot.ROOT.ShowMessage("钻石不足");
				break;
			case BuyResultType.brtSuccess:
				DTRoot.ROOT.ShowMessage("强化成功");
				break;
			}
		}
	}
}
