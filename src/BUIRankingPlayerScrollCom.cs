/*
 * Builds the rank rows for one leaderboard. On init it destroys any rows it made before and
 * fetches the entries plus the local player's own entry: test data when BBase.DEBUG is set,
 * otherwise web data for LeaderboardID. It then instantiates up to ItemCount rows under Content,
 * passing each the local entry so it can highlight itself, and fills the separate LocalPlayerCom
 * row. Rows call back into GetRankImgByRank and GetRankIconByRank, which read sprite lists from
 * the parent BUIRankingPlayerScrollMod.
 */
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BUIRankingPlayerScrollCom : BUIBaseComponent
{
	public RectTransform Content;

	public BUIRankingPlayerScrollItem LocalPlayerCom;

	public BUIRankingPlayerScrollItem Mod_PlayerItemPrefab;

	public string LeaderboardID;

	/// <summary>
	/// Caps the rows built, because the count is Mathf.Min(ItemCount, list.Count); for example, 50
	/// with 120 entries gives 50 rows, and 50 with 7 entries gives 7.
	/// </summary>
	public int ItemCount = 50;

	private List<BUIRankingPlayerScrollItem> mScrollItemList;

	public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
	{
		base.OnInit(_ParentModule, _Data);
		InitScrollItemList();
		InitPlayerItemCom();
	}

	public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
		DealWithMsg(_Msg, _HParam, _LParam, _Data);
	}

	public void InitScrollItemList()
	{
		if (mScrollItemList == null)
		{
			mScrollItemList = new List<BUIRankingPlayerScrollItem>();
		}
		else
		{
			// Rebuilding destroys the earlier rows, so repeated init does not stack duplicates
			// under Content.
			foreach (BUIRankingPlayerScrollItem mScrollItem in mScrollItemList)
			{
				UnityEngine.Object.Destroy(mScrollItem.gameObject);
			}
			mScrollItemList.Clear();
		}
		List<SDKConection.SDKScoreMsg> list = null;
		SDKConection.SDKScoreMsg sDKScoreMsg = null;
		if (BBase.DEBUG)
		{
			list = BBase.SDKCenter.GetTestScore();
			sDKScoreMsg = BBase.SDKCenter.GetTestLocalScore();
		}
		else
		{
			list = BBase.SDKCenter.GetWebLeaderBoardMsgList(LeaderboardID);
			sDKScoreMsg = BBase.SDKCenter.GetWebUserLeaderBoardMsg(LeaderboardID);
		}
		if (list != null)
		{
			// Without a prefab no rows are built and no message is shown.
			if (!(null != Mod_PlayerItemPrefab))
			{
				return;
			}
			int num = Mathf.Min(ItemCount, list.Count);
			for (int i = 0; i < num; i++)
			{
				SDKConection.SDKScoreMsg sDKScoreMsg2 = list[i];
				BUIRankingPlayerScrollItem bUIRankingPlayerScrollItem = UnityEngine.Object.Instantiate<BUIRankingPlayerScrollItem>(Mod_PlayerItemPrefab);
				bUIRankingPlayerScrollItem.OnInit(this, sDKScoreMsg2);
				// This passes the local player's entry, not this row's, so the row compares names
				// to decide its highlight.
				bUIRankingPlayerScrollItem.SetHighLight(sDKScoreMsg);
				bUIRankingPlayerScrollItem.gameObject.SetActive(true);
				// The local transform is reset after reparenting so each new row starts at
				// identity under Content.
				bUIRankingPlayerScrollItem.transform.SetParent(Content);
				bUIRankingPlayerScrollItem.transform.localRotation = Quaternion.identity;
				bUIRankingPlayerScrollItem.transform.localPosition = Vector3.zero;
				bUIRankingPlayerScrollItem.transform.localScale = Vector3.one;
				mScrollItemList.Add(bUIRankingPlayerScrollItem);
			}
		}
		else
		{
			// A null list is treated as a connection failure and reported with the leaderboard ID
			// in front of the message.
			DTRoot.ROOT.ShowMessage(LeaderboardID + "无法连接到服务器");
		}
	}

	public void InitPlayerItemCom()
	{
		if (null != LocalPlayerCom)
		{
			SDKConection.SDKScoreMsg sDKScoreMsg = null;
			sDKScoreMsg = ((!BBase.DEBUG) ? BBase.SDKCenter.GetWebUserLeaderBoardMsg(LeaderboardID) : BBase.SDKCenter.GetTestLocalScore());
			LocalPlayerCom.OnInit(this, sDKScoreMsg);
		}
	}

	public Sprite GetRankImgByRank(int _Rank)
	{
		Sprite result = null;
		if (m_ParentModule == null)
		{
			return result;
		}
		BUIRankingPlayerScrollMod bUIRankingPlayerScrollMod = m_ParentModule as BUIRankingPlayerScrollMod;
		// Ranks are 1-based, so rank 3 reads RankImgList[2]; rank 0, negative ranks or ranks past
		// the list end give null. This expects the parent module to be a
		// BUIRankingPlayerScrollMod.
		int num = _Rank - 1;
		if (0 <= num && num < bUIRankingPlayerScrollMod.RankImgList.Count)
		{
			return bUIRankingPlayerScrollMod.RankImgList[num];
		}
		return result;
	}

	public Sprite GetRankIconByRank(int _Rank)
	{
		Sprite result = null;
		if (m_ParentModule == null)
		{
			return result;
		}
		BUIRankingPlayerScrollMod bUIRankingPlayerScrollMod = m_ParentModule as BUIRankingPlayerScrollMod;
		// The same 1-based mapping as GetRankImgByRank, applied to RankIconList.
		int num = _Rank - 1;
		if (0 <= num && num < bUIRankingPlayerScrollMod.RankIconList.Count)
		{
			return bUIRankingPlayerScrollMod.RankIconList[num];
		}
		return result;
	}

	private void DealWithMsg(string _Msg, int _HParam, int _LParam, object[] _Data)
	{
	}
}
