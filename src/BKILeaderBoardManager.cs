/*
 * Reads a leaderboard through Unity's Social API for the IScoreSDKHandle interface. Start
 * authenticates the local user. ReadLeaderBoard starts an asynchronous score load and returns the
 * shared m_LBDataArray at once. DidLoadLeaderboard later refills that list, and LoadUsersSucesses
 * completes it with names and icons before setting IsLoaded. Callers get the previous contents
 * until then and should poll IsLoaded after GetWebLeaderBoardMsgList, which clears the flag and
 * starts a reload.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;


public class BKILeaderBoardManager : MonoBehaviour,SDKConection.IScoreSDKHandle
{
    /// <summary>
    /// LBShowCount only sets the list's initial capacity and does not limit how many scores are
    /// added.
    /// </summary>
    public int LBShowCount;

    //Score
    private ILeaderboard m_Leaderboard;
    private List<SDKConection.SDKScoreMsg> m_LBDataArray;
    private SDKConection.SDKScoreMsg m_lb;
    private bool IsLogined;
    private Dictionary<string, IUserProfile> ScoreUserDic;
    private Dictionary<string, SDKConection.SDKScoreMsg> ScoreDic;
    private bool FinshedLoaded;

    #region IScoreSDKHandle

    public bool IsLogin
    {
        get { return IsLogined; } 
    }

    public bool IsLoaded
    {
        get { return FinshedLoaded; }
    }

    public string ScoreID
    {
        // Always returns null.
        get { return null; }
    }

    //IScoreSDKHandle Over!!!

    #endregion


    private void Awake()
    {
        // Awake creates each collection only while it is still null.
        if (object.ReferenceEquals(m_LBDataArray, null))
        {
            m_LBDataArray = new List<SDKConection.SDKScoreMsg>(LBShowCount);
        }

        if (object.ReferenceEquals(m_lb, null))
        {
            m_lb = new SDKConection.SDKScoreMsg();
        }

        if (object.ReferenceEquals(ScoreUserDic, null))
        {
            ScoreUserDic = new Dictionary<string, IUserProfile>();
        }
        if (object.ReferenceEquals(ScoreDic, null))
        {
            ScoreDic = new Dictionary<string, SDKConection.SDKScoreMsg>();
        }
    }

    void Start()
    {
        // authenticate user:
        Social.localUser.Authenticate(HandleAuthenticated);
    }

    void HandleAuthenticated(bool success)
    {
        if (success)
        {
            IsLogined = true;
        }
        else
        {
            Debug.Log("Failed to authenticate");
        }
    }

    #region Score

    public List<SDKConection.SDKScoreMsg> ReadLeaderBoard(string _LeaderBoardID)
    {
        // When not logged in, another authentication starts and null is returned, so the caller
        // must ask again after HandleAuthenticated succeeds.
        if (!IsLogin)
        {
            Social.localUser.Authenticate(HandleAuthenticated);
            return null;
        }
        // An empty id skips the load and returns the current list unchanged.
        if (!string.IsNullOrEmpty(_LeaderBoardID))
        {
            if (object.ReferenceEquals(m_Leaderboard, null))
            {
                m_Leaderboard = Social.CreateLeaderboard();
            }
            m_Leaderboard.id = _LeaderBoardID;
            m_Leaderboard.LoadScores(result => DidLoadLeaderboard(result));
        }
        return m_LBDataArray;
    }

    /** @brief Called when the leaderboard has finished loading */
    void DidLoadLeaderboard(bool result)
    {
        if (!result)
        {
            Debug.Log("Failed to load leaderboard");
            return;
        }

        Debug.Log("Received " + m_Leaderboard.scores.Length + " scores");

        ScoreDic.Clear();
        foreach (IScore iScore in m_Leaderboard.scores)
        {
            // A user id seen twice in one load keeps a single entry, with the rank and score of
            // its last occurrence.
            if (!ScoreDic.ContainsKey(iScore.userID))
            {
                SDKConection.SDKScoreMsg tmpScoreMsg = new SDKConection.SDKScoreMsg();
                tmpScoreMsg.UserID = iScore.userID;
                tmpScoreMsg.UserRank = iScore.rank;
                tmpScoreMsg.UserScore = iScore.value;

                ScoreDic.Add(iScore.userID, tmpScoreMsg);
            }
            else
            {
                ScoreDic[iScore.userID].UserRank = iScore.rank;
                ScoreDic[iScore.userID].UserScore = iScore.value;
            }
        }


        // The local user's own score is kept apart in m_lb, which GetWebUserLeaderBoardMsg returns
        // whatever id is passed.
        m_lb.UserID = m_Leaderboard.localUserScore.userID;
        m_lb.UserRank = m_Leaderboard.localUserScore.rank;
        m_lb.UserScore = m_Leaderboard.localUserScore.value;

        m_LBDataArray.Clear();

        List<string> tmp_UsersID = new List<string>();
        foreach (KeyValuePair<string, SDKConection.SDKScoreMsg> Item in ScoreDic)
        {
            tmp_UsersID.Add(Item.Key);
            // The list holds the same SDKScoreMsg objects as ScoreDic, so names and icons set in
            // LoadUsersSucesses also show up here. Its order is ScoreDic's enumeration order,
            // which .NET does not define as rank order.
            m_LBDataArray.Add(Item.Value);
        }

        Social.LoadUsers(tmp_UsersID.ToArray(), this.LoadUsersSucesses);
    }

    public void LoadUsersSucesses(IUserProfile[] _UserPorfiles)
    {
        if (!object.ReferenceEquals(_UserPorfiles, null))
        {
            foreach (IUserProfile tmpItem in _UserPorfiles)
            {
                // ScoreUserDic keeps profiles across loads and is never cleared here, unlike
                // ScoreDic.
                if (!object.ReferenceEquals(ScoreUserDic,null) && !ScoreUserDic.ContainsKey(tmpItem.id))
                {
                    ScoreUserDic.Add(tmpItem.id, tmpItem);
                }
                if(ScoreDic.ContainsKey(tmpItem.id))
                {
                    ScoreDic[tmpItem.id].UserIcon = tmpItem.image;
                    ScoreDic[tmpItem.id].UserName = tmpItem.userName;
                }
               
            }
        }
        // m_lb gets the local user's name and icon only if that user is also among the loaded
        // scores.
        if (ScoreDic.ContainsKey(m_lb.UserID))
        {
            m_lb.UserIcon = ScoreDic[m_lb.UserID].UserIcon;
            m_lb.UserName = ScoreDic[m_lb.UserID].UserName;
        }
        // IsLoaded becomes true even when no profiles came back.
        FinshedLoaded = true;
    }


    public SDKConection.SDKScoreMsg GetWebUserLeaderBoardMsg(string _LeaderBoardID)
    {
        return m_lb;
    }

    public List<SDKConection.SDKScoreMsg> GetWebLeaderBoardMsgList(string _LeaderBoardID)
    {
        //排行榜全部信息
        if (!string.IsNullOrEmpty(_LeaderBoardID) && !object.ReferenceEquals(m_LBDataArray, null))
        {
            // If the user is not logged in, the flag stays false, because ReadLeaderBoard then
            // starts no load.
            FinshedLoaded = false;
            ReadLeaderBoard(_LeaderBoardID);
        }
        return m_LBDataArray;

    }

    public void CommitUserScore(string _LeaderBoardID, int _Score)
    {
    }

    void CallbackReportScore(bool _Result)
    {

    }
    #endregion
}
