/*
 * Keeps one leaderboard's data in step with web pages. On Start it requests the ranking list and
 * the player's own entry, and CommitUserScore posts a score. All three requests go through
 * ICWebCenter with GameName and ScoreTypeName. The callbacks fill ScoreMsgList and UserScoreMsg
 * only when the result has Error 0 and non-empty text. The ranking list is parsed as a table with
 * one row per line and tab-separated columns, and the player's entry as lines read through NLIni.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NL;
using NL.Web;

public class BKALeaderBoardScoreMsgData : MonoBehaviour
{
	//排行 ID
	public string LeaderBoardId = string.Empty;
	//游戏名称
	public string GameName = string.Empty;
	//排行类型
	public string ScoreTypeName = string.Empty;
	//账号名称
	public string AccountName = string.Empty;

	//排行榜
	public List<SDKConection.SDKScoreMsg> ScoreMsgList;
	//个人榜
	public SDKConection.SDKScoreMsg UserScoreMsg;

	//获取排行信息WEB Page
	public string WebScoreMsgListPage = string.Empty;
	//获取个人信息WEB Page
	public string WebUserScoreMsgPage = string.Empty;
	//提交个人成绩WEB Page
	public string WebUserCommitMsgPage = string.Empty;
	
	// Use this for initialization
	void Start ()
	{
		UpdateDataFormWeb ();
	}

	private void UpdateDataFormWeb()
	{
		RequestScoreMsgList ();
		RequestUserScoreMsg ();
	}

	private void RequestScoreMsgList()
	{
		ICWebCenter.Request (new ICWebRequester (WebScoreMsgListPage, CallbackRequestScoreMsgList,
			"_game", GameName, "_name", ScoreTypeName
		));
	}

	private void RequestUserScoreMsg()
	{
		ICWebCenter.Request (new ICWebRequester (WebUserScoreMsgPage, CallbackRequestUserScoreMsg,
			"_game", GameName, "_name", ScoreTypeName
		));
	}

	private void CallbackRequestScoreMsgList(string url, NWResult result)
	{
		if (result != null && result.Error == 0)
		{
			if (string.IsNullOrEmpty (result.ResultText))
			{
				return;
			}

			NLTable _table = new NLTable (result.ResultText, '\n', '\t');
			if (_table == null)
			{
				return;
			}

			if (ScoreMsgList == null) 
			{
				ScoreMsgList = new List<SDKConection.SDKScoreMsg> ();
			}
			// The list is filled only while it is empty, so a later response does not replace
			// entries that are already loaded.
			if (ScoreMsgList.Count < 1)
			{
				ScoreMsgList.Clear ();
				for (int i = 0; i < _table.Rows.Count; i++) 
				{
					SDKConection.SDKScoreMsg _scoreMsg = new SDKConection.SDKScoreMsg ();
					_scoreMsg.UserName = _table.Rows [i]["nicky"].AsString;
					// Without a nickname, the account is used instead. An account longer than 6
					// characters becomes "ACC" plus its first 5 characters, e.g. "player001"
					// becomes "ACCplaye". A missing account is first replaced by "ACC" and five
					// random digits, then the same length rule applies.
					if (string.IsNullOrEmpty(_scoreMsg.UserName)) 
					{
						string _account = _table.Rows[i]["account"].AsString;
						if(string.IsNullOrEmpty(_account))
						{
							_account = "ACC" + string.Format ("{0:D5}", UnityEngine.Random.Range (10000, 99999));
						}
						if (_account.Length > 6) 
						{
							_scoreMsg.UserName = "ACC" + _account.Substring (0, 5);
						} else 
						{
							_scoreMsg.UserName = _account;
						}
					}
					_scoreMsg.UserScore = _table.Rows [i]["score"].AsInt;
					// Rank is the row position: the first row gets 1, whatever the score column
					// holds.
					_scoreMsg.UserRank = i + 1;
					ScoreMsgList.Add (_scoreMsg);
				}
			}
		}
	}

	private void CallbackRequestUserScoreMsg(string url, NWResult result)
	{
		if (result != null && result.Error == 0)
		{
			if (string.IsNullOrEmpty (result.ResultText))
			{
				return;
			}

			NLIni _ini = new NLIni (result.ResultText, '\n');
			if (UserScoreMsg == null) 
			{
				UserScoreMsg = new SDKConection.SDKScoreMsg ();
			}
			UserScoreMsg.UserName = _ini["nicky"].AsString;
			if (string.IsNullOrEmpty(UserScoreMsg.UserName)) 
			{
				string _account = _ini["account"].AsString;
				if(string.IsNullOrEmpty(_account))
				{
					_account = "ACC" + string.Format ("{0:D5}", UnityEngine.Random.Range (10000, 99999));
				}
				if (_account.Length > 6) 
				{
					UserScoreMsg.UserName = "ACC" + _account.Substring (0, 5);
				} else 
				{
					UserScoreMsg.UserName = _account;
				}
			}
			UserScoreMsg.UserScore = _ini["score"].AsInt;
			// Unlike the list entries, the player's rank is read from the rankno field of the
			// response.
			UserScoreMsg.UserRank = _ini["rankno"].AsInt;
		}
	}

	public void CommitUserScore(int _score)
	{
		string _commitScore = _score.ToString ();
		// The score is sent as text with a fixed _sum of "0". The callback only logs the response
		// text.
		ICWebCenter.Request (new ICWebRequester (WebUserCommitMsgPage, CallbackCommitUserScore,
			"_game", GameName, "_name", ScoreTypeName, "_score", _commitScore, "_sum", "0"
		));
	}

	private void CallbackCommitUserScore(string url, NWResult result)
	{
		if (result != null && result.Error == 0)
		{
			if (string.IsNullOrEmpty (result.ResultText))
			{
				return;
			}

			Debug.Log (result.ResultText);
		}
	}
}
