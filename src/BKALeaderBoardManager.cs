/*
 * Indexes the BKALeaderBoardScoreMsgData components on this object and its children by
 * LeaderBoardId, then sends leaderboard reads and score commits to the matching one. The index is
 * built in Start, and each public method rebuilds it when it is empty, so calls that arrive before
 * Start still find their boards. An unknown id returns null or does nothing. IsLoaded, IsLogin and
 * ScoreID return fixed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NL;

public class BKALeaderBoardManager : MonoBehaviour, SDKConection.IScoreSDKHandle
{
	/// <summary>
	/// Keyed by LeaderBoardId. When two children share an id, the first one returned by
	/// GetComponentsInChildren is kept.
	/// </summary>
	Dictionary<string, BKALeaderBoardScoreMsgData> mLeaderBoardDic;

	public BKALeaderBoardManager()
	{
	}

	// Use this for initialization
	void Start ()
	{
		InitLeaderBoardDic ();
	}

	public bool IsLoaded {
		get {
			return false;
		}
	}

	public bool IsLogin {
		get {
			return false;
		}
	}

	public string ScoreID {
		get {
			return string.Empty;
		}
	}

	private void InitLeaderBoardDic()
	{
		BKALeaderBoardScoreMsgData[] _leaderBoardAry = GetComponentsInChildren<BKALeaderBoardScoreMsgData>();
		if (_leaderBoardAry != null) 
		{
			if (mLeaderBoardDic == null) 
			{
				mLeaderBoardDic = new Dictionary<string, BKALeaderBoardScoreMsgData> ();
			}
			// Clearing before refilling lets a repeated call rebuild the index from the current
			// children, so entries for removed children do not survive.
			mLeaderBoardDic.Clear ();
			foreach (var _leaderBoard in _leaderBoardAry)
			{
				if (_leaderBoard == null) 
				{
					continue;
				}
				if (!mLeaderBoardDic.ContainsKey (_leaderBoard.LeaderBoardId)) 
				{
					mLeaderBoardDic.Add (_leaderBoard.LeaderBoardId, _leaderBoard);
				}
			}
		}
	}

	/// <summary>
	/// 获得网络排行榜数据
	/// </summary>
	public List<SDKConection.SDKScoreMsg> GetWebLeaderBoardMsgList(string _LeaderBoardID)
	{
		List<SDKConection.SDKScoreMsg> _ScoreMsgList = null;
		if (mLeaderBoardDic == null || mLeaderBoardDic.Count < 1) 
		{
			InitLeaderBoardDic ();
		}
		if (mLeaderBoardDic.ContainsKey (_LeaderBoardID)) 
		{
			BKALeaderBoardScoreMsgData _leaderBoardMsg = mLeaderBoardDic[_LeaderBoardID];
			if (_leaderBoardMsg != null) 
			{
				// This is the component's own list reference, filled by its web callback, so it
				// may still be empty or null until that response arrives.
				_ScoreMsgList = _leaderBoardMsg.ScoreMsgList;
			}
		}
		return _ScoreMsgList;
	}

	/// <summary>
	/// 获得个人网络排行榜数据
	/// </summary>
	public SDKConection.SDKScoreMsg GetWebUserLeaderBoardMsg(string _LeaderBoardID)
	{
		SDKConection.SDKScoreMsg _UserScoreMsg = null;
		if (mLeaderBoardDic == null || mLeaderBoardDic.Count < 1) 
		{
			InitLeaderBoardDic ();
		}
		if (mLeaderBoardDic.ContainsKey (_LeaderBoardID)) 
		{
			BKALeaderBoardScoreMsgData _leaderBoardMsg = mLeaderBoardDic[_LeaderBoardID];
			if (_leaderBoardMsg != null) 
			{
				_UserScoreMsg = _leaderBoardMsg.UserScoreMsg;
			}
		}
		return _UserScoreMsg;
	}

	public void CommitUserScore(string _LeaderBoardID, int _Score)
	{
		if (mLeaderBoardDic == null || mLeaderBoardDic.Count < 1) 
		{
			InitLeaderBoardDic ();
		}
		if (mLeaderBoardDic.ContainsKey (_LeaderBoardID)) 
		{
			BKALeaderBoardScoreMsgData _leaderBoardMsg = mLeaderBoardDic[_LeaderBoardID];
			if (_leaderBoardMsg != null) 
			{
				_leaderBoardMsg.CommitUserScore (_Score);
			}
		}
	}
}
