/*
 * Holds one BUIRankingPlayerScrollCom per leaderboard and shows only the current one. At module
 * init it collects the scroll components under it, keyed by LeaderboardID, hides them all and
 * makes the first one current. After that, a rmtRefreshRankInfo message whose string is a known ID
 * swaps the visible list. RankIconList and RankImgList hold the top-rank sprites that the scroll
 * components read.
 */
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BUIRankingPlayerScrollMod : BUIBaseModule
{
	private BUIRankingPlayerScrollCom mCurScrollCom;

	public List<Sprite> RankIconList;

	public List<Sprite> RankImgList;

	private Dictionary<string, BUIRankingPlayerScrollCom> mRankingPlayerComDic;

	public BUIRankingPlayerScrollCom CurScrollCom
	{
		get
		{
			return mCurScrollCom;
		}
		set
		{
			// The old list is hidden before the new one is shown, so one list is visible at a
			// time; the value must be non-null because it is activated right away.
			if (null != mCurScrollCom)
			{
				mCurScrollCom.gameObject.SetActive(false);
			}
			mCurScrollCom = value;
			mCurScrollCom.gameObject.SetActive(true);
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
	{
		base.InitBaseMoudle(_ParentWindow, _Data);
		InitPlayerScrollComDic();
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

	private void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		UIRankingData.RankMsgType rankMsgType = (UIRankingData.RankMsgType)_HParam;
		UIRankingData.RankMsgType rankMsgType2 = rankMsgType;
		// Unknown IDs are ignored, and the current list stays visible.
		if (rankMsgType2 == UIRankingData.RankMsgType.rmtRefreshRankInfo && mRankingPlayerComDic != null && mRankingPlayerComDic.ContainsKey(_Msg))
		{
			CurScrollCom = mRankingPlayerComDic[_Msg];
		}
	}

	private void InitPlayerScrollComDic()
	{
		if (mRankingPlayerComDic == null)
		{
			mRankingPlayerComDic = new Dictionary<string, BUIRankingPlayerScrollCom>();
		}
		// Without includeInactive this finds only active objects, so components hidden before init
		// are not registered.
		BUIRankingPlayerScrollCom[] componentsInChildren = this.GetComponentsInChildren<BUIRankingPlayerScrollCom>();
		if (componentsInChildren != null)
		{
			BUIRankingPlayerScrollCom[] array = componentsInChildren;
			foreach (BUIRankingPlayerScrollCom bUIRankingPlayerScrollCom in array)
			{
				if (null == bUIRankingPlayerScrollCom.gameObject)
				{
					continue;
				}
				// For a duplicate ID the first component found is kept; later ones are still
				// hidden below but are never shown.
				if (!mRankingPlayerComDic.ContainsKey(bUIRankingPlayerScrollCom.LeaderboardID))
				{
					mRankingPlayerComDic.Add(bUIRankingPlayerScrollCom.LeaderboardID, bUIRankingPlayerScrollCom);
				}
				bUIRankingPlayerScrollCom.gameObject.SetActive(false);
			}
		}
		// This needs at least one registered component, because First() throws
		// InvalidOperationException on an empty dictionary.
		CurScrollCom = mRankingPlayerComDic.Values.First();
	}
}
