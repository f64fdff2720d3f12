/*
 * Shows the reward icons for the zone selected on the big map. The zone info module forwards
 * lmtRefreshZoneInfo here, and RefreshReward then destroys the previous icons and fetches the gift
 * list for the zone's map. It spawns one prefab per item under ContentRt and pops the whole panel
 * in. A collect click travels up through the parent module to the window.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

//大地图地块奖励信息组件
public class BUILigeanceZoneRewardCom : BUIBaseComponent
{
	public RectTransform ContentRt;
	
	public BUILigeanceRewardItem Mod_RewardPrefab;

	public ICSoundEFF Mod_SE_NormalBtn;

	public float ScaleDurationTime = 0.3f;

	/// <summary>
	/// Clones made by the last RefreshReward; each refresh destroys all of them before building new
	/// ones.
	/// </summary>
	List<BUILigeanceRewardItem> mRewardPrefabList;

	UILigeanceData.ZoneInfo mZoneInfo;

	List<BGiftData.ItemData> mRewardList = new List<BGiftData.ItemData>();

	public void Awake()
	{
	}

	public override void OnInit(BUIBaseModule _ParentModule, params object[] _Data)
	{
		base.OnInit(_ParentModule, _Data);
	}

	public override void CallComponentDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
	{
		base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
		switch ((UILigeanceData.LigeanceMsgType)_HParam)
		{
			case UILigeanceData.LigeanceMsgType.lmtRefreshZoneInfo:
				{
					// The zone is replaced only when the first data slot holds a ZoneInfo; the
					// icons are rebuilt either way.
					if (_Data != null && _Data[0] is UILigeanceData.ZoneInfo)
					{
						mZoneInfo = _Data[0] as UILigeanceData.ZoneInfo;
					}

					RefreshReward();
				}
				break;
		}
	}

	public override void RefreshComponentData(params object[] _Data)
	{
		base.RefreshComponentData(_Data);
	}

	public void RefreshReward()
	{
		if (null != mRewardPrefabList)
		{
			foreach (var itemClone in mRewardPrefabList)
			{
				Destroy(itemClone.gameObject);
			}

			mRewardPrefabList.Clear();
		}
		else
		{
			mRewardPrefabList = new List<BUILigeanceRewardItem>();
		}

		if (null == this.mRewardList)
		{
			this.mRewardList = new List<BGiftData.ItemData>();
		}

		if (null != mZoneInfo)
		{
			// Uses the same choice as the info module: a negative usable MapID or MapLevel
			// switches to the map waiting to be unlocked.
			if (0 > mZoneInfo.CanBeUsedMap.MapID
				|| 0 > mZoneInfo.CanBeUsedMap.MapLevel)
			{
				BBase.MY.MyOutLineCtrl.GetGiftList(mZoneInfo.CurNeedToUnlockMap.MapID, mZoneInfo.CurNeedToUnlockMap.MapLevel, ref this.mRewardList);
			}
			else
			{
				BBase.MY.MyOutLineCtrl.GetGiftList(mZoneInfo.CanBeUsedMap.MapID, mZoneInfo.CanBeUsedMap.MapLevel, ref this.mRewardList);
			}

			if (Mod_RewardPrefab != null)
			{
				foreach (var itemData in mRewardList)
				{
					// Each item gets its own clone. With no prefab assigned, no icons are built,
					// but the panel still plays its pop tween.
					BUILigeanceRewardItem tmpRewardItem = Instantiate<BUILigeanceRewardItem>(Mod_RewardPrefab);
					//进行图片的加载
					BResourcesManager.GetCloneRes("Icon",BBase.DEPOT.GetItemInfoById(itemData.ID).res , (BResourcesData _Data) =>
					{
						// The icon loads asynchronously from the item's resource name.
						// tmpRewardItem is declared inside the loop, so each callback fills its
						// own clone, and a null sprite leaves the prefab's image as it was.
						Sprite sp = _Data.GetRes<Sprite>();
						if (sp != null)
						{
							tmpRewardItem.ItemIconImg.sprite = sp;
						}
					});
						
					tmpRewardItem.ItemCountTx.text = itemData.Count.ToString();

					// Parented under ContentRt and reset to an identity local transform, so the
					// prefab's saved position, rotation and scale do not carry over.
					tmpRewardItem.transform.SetParent(ContentRt);
					tmpRewardItem.transform.localPosition = Vector3.zero;
					tmpRewardItem.transform.localRotation = Quaternion.identity;
					tmpRewardItem.transform.localScale = Vector3.one;
					tmpRewardItem.gameObject.SetActive(true);
					this.mRewardPrefabList.Add(tmpRewardItem);
				}
			}
		}	

		// Scales the panel from 0 to 1 over ScaleDurationTime each time the rewards are rebuilt.
		transform.DOScale(1f, ScaleDurationTime).OnStart(() =>
			{
				transform.localScale = Vector3.zero;
		    }
		);
	}

	void OnClickCollectionBtn()
	{
		if (this.Mod_SE_NormalBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(this.Mod_SE_NormalBtn);
		}
		if (null != mZoneInfo && null != mZoneInfo.FightSaveData && null != this.mRewardList)
		{
			BBase.MY.MyOutLineCtrl.Collection(ref mZoneInfo.FightSaveData, ref this.mRewardList);
			// lmtRefreshMap goes to the parent module, which passes it on to the window.
			m_ParentModule.OnComponentCall(this, string.Empty, (int)UILigeanceData.LigeanceMsgType.lmtRefreshMap, 0, null);
		}
	}
}
