/*
 * Tracks the leaderboard tabs under this module, keyed by LeaderBoardID, and slides the current
 * tab into its selected position. At init it registers the active child tabs and selects the
 * first. A rmtRefreshRankInfo message naming a known ID changes the selection. Every component
 * call is also passed up to the parent window after local handling, so a tab's report reaches the
 * window.
 */
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BUIRankingSelectLeaderBoardMod : BUIBaseModule
{
	private BUIRankingLeaderBoardTge mCurLeaderBoardTge;

	private Dictionary<string, BUIRankingLeaderBoardTge> mLeaderBoardTgeDic;

	public BUIRankingLeaderBoardTge CurLeaderBoardTge
	{
		get
		{
			return mCurLeaderBoardTge;
		}
		set
		{
			// Switching deselects the old tab before selecting the new one; setting the tab that
			// is already current starts no animation.
			if (null != mCurLeaderBoardTge)
			{
				if (mCurLeaderBoardTge != value)
				{
					mCurLeaderBoardTge.DeselectLeaderBoardTge();
					mCurLeaderBoardTge = value;
					mCurLeaderBoardTge.SelectLeaderBoardTge();
				}
			}
			else
			{
				mCurLeaderBoardTge = value;
				mCurLeaderBoardTge.SelectLeaderBoardTge();
			}
			mCurLeaderBoardTge = value;
		}
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
	{
		base.InitBaseMoudle(_ParentWindow, _Data);
		InitLeaderBoardTgeDic();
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
		if (null != m_ParentWindow)
		{
			m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
		}
	}

	private void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		UIRankingData.RankMsgType rankMsgType = (UIRankingData.RankMsgType)_HParam;
		UIRankingData.RankMsgType rankMsgType2 = rankMsgType;
		if (rankMsgType2 == UIRankingData.RankMsgType.rmtRefreshRankInfo && mLeaderBoardTgeDic != null && mLeaderBoardTgeDic.ContainsKey(_Msg))
		{
			CurLeaderBoardTge = mLeaderBoardTgeDic[_Msg];
		}
	}

	private void InitLeaderBoardTgeDic()
	{
		if (mLeaderBoardTgeDic == null)
		{
			mLeaderBoardTgeDic = new Dictionary<string, BUIRankingLeaderBoardTge>();
		}
		mLeaderBoardTgeDic.Clear();
		// Without includeInactive only active tabs are found.
		BUIRankingLeaderBoardTge[] componentsInChildren = this.GetComponentsInChildren<BUIRankingLeaderBoardTge>();
		if (componentsInChildren != null)
		{
			BUIRankingLeaderBoardTge[] array = componentsInChildren;
			foreach (BUIRankingLeaderBoardTge bUIRankingLeaderBoardTge in array)
			{
				// The first tab for each ID wins; later duplicates are not registered.
				if (!(null == bUIRankingLeaderBoardTge) && !mLeaderBoardTgeDic.ContainsKey(bUIRankingLeaderBoardTge.LeaderBoardID))
				{
					mLeaderBoardTgeDic.Add(bUIRankingLeaderBoardTge.LeaderBoardID, bUIRankingLeaderBoardTge);
				}
			}
		}
		// The bool cast uses Unity's object check, so a destroyed tab is not selected; First()
		// needs at least one registered tab.
		if (mLeaderBoardTgeDic != null && (bool)mLeaderBoardTgeDic.First().Value)
		{
			CurLeaderBoardTge = mLeaderBoardTgeDic.First().Value;
		}
	}
}
