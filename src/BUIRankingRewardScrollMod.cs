/*
 * Shows the reward for the local player's rank on the current leaderboard and lets the player
 * claim it. A rmtRefreshRankInfo message stores the leaderboard ID and rebuilds the list. The
 * rebuild reads the player's entry, gets a gift ID for that rank and enables the collect button
 * only when GetGiftByLeaderBoardIDAndRank returns true. It then adds one row per gift item, with
 * an icon loaded by callback and its count. Claiming adds the items to the player, marks the gift
 * as taken, shrinks the rows one by one, reports to the parent window with code 102 and rebuilds.
 */
using DG.Tweening;
using NL.U3D.UI.WindowFram;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BUIRankingRewardScrollMod : BUIBaseModule
{
	public Button CollectionBtn;

	public RectTransform Content;

	public BUIRankingRewardScrollItemCom Mod_RewardItemPrefab;

	public ICSoundEFF Mod_SE_NormalBtn;

	private string mLeaderboardID;

	private List<BUIRankingRewardScrollItemCom> mScrollItemList;

	/// <summary>
	/// The gift shown and claimed, set by RefreshRewardScroll; a value of 0 or less means no reward
	/// rows are built.
	/// </summary>
	private int mGiftId;

	public BUIRankingRewardScrollMod()
	{
	}

	protected override void Awake()
	{
		base.Awake();
	}

	private void OnEnable()
	{
	}

	public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
	{
		base.InitBaseMoudle(_ParentWindow, _Data);
	}

	public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
		DealWithMsg(_Msg, _HParam, _LParam, _Data);
	}

	public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
		DealWithMsg(_Msg, _HParam, _LParam, _Data);
	}

	public void OnClickCollectionBtn()
	{
		List<BGiftData.ItemData> gift;
		if (Mod_SE_NormalBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
		}
		if (null != CollectionBtn)
		{
			((Selectable)CollectionBtn).interactable = false;
		}
		gift = BBase.GiftCenter.GetGift(mGiftId);
		foreach (BGiftData.ItemData item in gift)
		{
			BBase.MY.AddItem(item.ID, item.Count, 2);
		}
		BBase.SDKCenter.HaveGottenGift(mLeaderboardID);
		StartCollectAnim();
	}

	public void RefreshRewardScroll()
	{
		if (mScrollItemList == null)
		{
			mScrollItemList = new List<BUIRankingRewardScrollItemCom>();
		}
		else
		{
			foreach (BUIRankingRewardScrollItemCom mScrollItem in mScrollItemList)
			{
				UnityEngine.Object.Destroy(mScrollItem.gameObject);
			}
			mScrollItemList.Clear();
		}
		SDKConection.SDKScoreMsg sDKScoreMsg = null;
		sDKScoreMsg = ((!BBase.DEBUG) ? BBase.SDKCenter.GetWebUserLeaderBoardMsg(mLeaderboardID) : BBase.SDKCenter.GetTestLocalScore());
		if (sDKScoreMsg != null)
		{
			// When no claimable gift is found, GInfo still supplies a gift ID, so the rewards are
			// listed with the button disabled.
			if (BBase.SDKCenter.GetGiftByLeaderBoardIDAndRank(mLeaderboardID, sDKScoreMsg.UserRank, out mGiftId))
			{
				if (null != CollectionBtn)
				{
					((Selectable)CollectionBtn).interactable = true;
				}
			}
			else
			{
				mGiftId = BBase.SDKCenter.GInfo(mLeaderboardID, sDKScoreMsg.UserRank);
				if (null != CollectionBtn)
				{
					((Selectable)CollectionBtn).interactable = false;
				}
			}
		}
		else
		{
			mGiftId = 0;
			if (null != CollectionBtn)
			{
				((Selectable)CollectionBtn).interactable = false;
			}
		}
		// Rows are built only for a positive gift ID and an assigned prefab.
		if (0 >= mGiftId || !(null != Mod_RewardItemPrefab))
		{
			return;
		}
		foreach (BGiftData.ItemData item in BBase.GiftCenter.GetGift(mGiftId))
		{
			BUIRankingRewardScrollItemCom tmpRewardItem = UnityEngine.Object.Instantiate<BUIRankingRewardScrollItemCom>(Mod_RewardItemPrefab);
			tmpRewardItem.gameObject.SetActive(true);
			tmpRewardItem.transform.SetParent(Content);
			tmpRewardItem.transform.localRotation = Quaternion.identity;
			tmpRewardItem.transform.localPosition = Vector3.zero;
			tmpRewardItem.transform.localScale = Vector3.one;
			mScrollItemList.Add(tmpRewardItem);
			if (null != tmpRewardItem.ItemIconImg)
			{
				BDItemInfo itemInfoById = BBase.DEPOT.GetItemInfoById(item.ID);
				// The icon arrives through a callback; if the loaded resource yields no sprite,
				// the row keeps its existing image.
				BResourcesManager.GetCloneRes("Icon", itemInfoById.res, (OnGetData)delegate(BResourcesData _ResData)
				{
					Sprite res = _ResData.GetRes<Sprite>();
					if (res != null)
					{
						tmpRewardItem.ItemIconImg.sprite = res;
					}
				});
			}
			if (null != tmpRewardItem.ItemCountTx)
			{
				tmpRewardItem.ItemCountTx.text = item.Count.ToString();
			}
		}
	}

	private void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		UIRankingData.RankMsgType rankMsgType = (UIRankingData.RankMsgType)_HParam;
		UIRankingData.RankMsgType rankMsgType2 = rankMsgType;
		if (rankMsgType2 == UIRankingData.RankMsgType.rmtRefreshRankInfo)
		{
			mLeaderboardID = _Msg;
			RefreshRewardScroll();
		}
	}

	private void StartCollectAnim()
	{
		// mScrollItemList is non-null after any refresh, so the animated path is taken once a
		// refresh has run; the direct path covers a claim made before any refresh.
		if (mScrollItemList != null)
		{
			StartCoroutine(CollectAnim());
			return;
		}
		if (null != m_ParentWindow)
		{
			m_ParentWindow.OnUIModuleCall(this, "领取成功", 102, 0, null);
		}
		RefreshRewardScroll();
	}

	private IEnumerator CollectAnim()
	{
		// Each pass shrinks the first row over 0.2s and waits 0.25s. The tween's completion
		// removes that row, so the next pass finds the following row at index 0. For example, 3
		// rows take about 0.75s before the final 0.5s pause.
		while (mScrollItemList.Count > 0)
		{
			BUIRankingRewardScrollItemCom tmpItemCom = mScrollItemList[0];
			TweenSettingsExtensions.OnComplete<Tweener>(TweenSettingsExtensions.OnStart<Tweener>(TweenSettingsExtensions.SetEase<Tweener>(ShortcutExtensions.DOScale(tmpItemCom.transform, 0f, 0.2f), Ease.Linear), (TweenCallback)delegate
			{
			}), (TweenCallback)delegate
			{
				// Remove returns true only when the row was still in the list, so each row is
				// destroyed once.
				if (mScrollItemList.Remove(tmpItemCom))
				{
					UnityEngine.Object.Destroy(tmpItemCom.gameObject);
				}
			});
			yield return new WaitForSeconds(0.25f);
		}
		yield return new WaitForSeconds(0.5f);
		if (null != m_ParentWindow)
		{
			m_ParentWindow.OnUIModuleCall(this, "领取成功", 102, 0, null);
		}
		RefreshRewardScroll();
	}
}
