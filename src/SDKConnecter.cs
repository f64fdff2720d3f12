/*
 * Acts as the central SDK access point. At Awake it collects the leaderboard, market, gift table
 * and payment components from its own object and its children. It forwards leaderboard calls to
 * the platform's score handler and payment setup to the SDK chosen by BKAStorePayMangar. It also
 * decides leaderboard gifts by rank, using a once-a-day claim flag stored in PlayerPrefs under the
 * leaderboard id. The GetGiftByLeaderBoardIDAndRank overloads refuse a gift while the flag is 1
 * and reset it on a new day; HaveGottenGift sets it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SDKConnecter : MonoBehaviour
{
    /// <summary>
    /// These ids select which gift id field GetGiftIdByLeaderBoardId returns; any other id yields
    /// 0.
    /// </summary>
    public const string CRankingLeaderBoardId = "1";
    public const string CCombatPointLeaderBoardId = "2";
    public const string CKillingCountLeaderBoardId = "3";

    public SDKConection.IMarketSDKHandle PayHandle;

    public BKAStorePayMangar AStorePayManager;

    private BKCScheduleAndroidMethod mMzyw_SDK;
    private BKYdmmSDK mYdmm_SDK;
    private SDKConection.IScoreSDKHandle ScoreHandle;
    private BLeaderBoardGiftInfo GiftInfo;
    /// <summary>
    /// One field is shared by every leaderboard: 1 means claimed and 0 not claimed. It holds the
    /// value of whichever leaderboard was checked last.
    /// </summary>
    public int isHaveGottenGift = 0;

    //临时测试数据
    List<SDKConection.SDKScoreMsg> mTestScoreItem;

    private void Awake()
    {
        InitHandle();
    }

    private void InitHandle()
    {
        // Platforms with no case here leave ScoreHandle null, and the leaderboard wrappers below
        // then return null or do nothing.
        switch (Application.platform)
        {
            case RuntimePlatform.Android:
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.WindowsPlayer:
                this.ScoreHandle = base.GetComponentInChildren<BKALeaderBoardManager>();
                break;
            case RuntimePlatform.IPhonePlayer:
                this.ScoreHandle = base.GetComponentInChildren<BKILeaderBoardManager>();
                break;
        }


        // GetComponentInChildren searches this object and its children and returns the first
        // match, or null.
        this.PayHandle = base.GetComponentInChildren<SDKConection.IMarketSDKHandle>();
        this.GiftInfo = base.GetComponentInChildren<BLeaderBoardGiftInfo>();

        AStorePayManager = base.GetComponentInChildren<BKAStorePayMangar>();
        mMzyw_SDK = base.GetComponentInChildren<BKCScheduleAndroidMethod>();
        mYdmm_SDK = base.GetComponentInChildren<BKYdmmSDK>();
    }

    public ILeaderBoardGiftInfo GInfo(int _Rank)
    {
        // Ranks beyond the last tier's Rank all get TheEndGift. For example, with TheEndGift.Rank
        // 50, rank 80 returns TheEndGift and rank 10 returns GiftInfo(10). This requires GiftInfo
        // to have been found in Awake.
        if (_Rank > GiftInfo.TheEndGift.Rank)
        {
            return GiftInfo.TheEndGift;
        }
        return GiftInfo.GiftInfo(_Rank);
    }

    public int GInfo(string _LeaderBoardID, int _Rank)
    {
        if (_Rank > GiftInfo.TheEndGift.Rank)
        {
            return GetGiftIdByLeaderBoardId(_LeaderBoardID,GiftInfo.TheEndGift);
        }
        return GetGiftIdByLeaderBoardId(_LeaderBoardID, GiftInfo.GiftInfo(_Rank));
    }

    public bool GetGiftByLeaderBoardIDAndRank(string _LeaderBoardID, int _Rank, out ILeaderBoardGiftInfo Info)
    {
        // A HighestUnlimitFloor of -1 gives no gift at any rank.
        if (BBase.MY.MyMap.HighestUnlimitFloor == -1)
        {
            Info = null;
            return false;
        }    
        if(!PlayerPrefs.HasKey(_LeaderBoardID))
        {
            // A missing key is seeded with the current value of the shared isHaveGottenGift field
            // and then read back.
            PlayerPrefs.SetInt(_LeaderBoardID, isHaveGottenGift);
        }
        
        isHaveGottenGift = PlayerPrefs.GetInt(_LeaderBoardID, 0);

        // On a new day the stored flag is reset to 0, so the gift can be claimed again.
        if (BBase.RefeshIsOKByDay(_LeaderBoardID + "RefreshTime"))
        {
            isHaveGottenGift = 0;
            PlayerPrefs.SetInt(_LeaderBoardID, isHaveGottenGift);
        }

        if (isHaveGottenGift == 1)
        {
            Info = null;
            return false;
        }

        if (GiftInfo != null)
        {
            // Unlike GInfo, this path does not fall back to TheEndGift for ranks past the last
            // tier; a null from GiftInfo means no gift.
            Info = GiftInfo.GiftInfo(_Rank);

            if (!object.ReferenceEquals(Info, null))
            {
                return true;
            }
        }
        Info = null;
        return false;
     }

    public bool GetGiftByLeaderBoardIDAndRank(string _LeaderBoardID, int _Rank, out int _GiftId)
    {
        // _GiftId stays 0 on every false return.
        _GiftId = 0;
        if (BBase.MY.MyMap.HighestUnlimitFloor == -1)
        {
            return false;
        }

        if (!PlayerPrefs.HasKey(_LeaderBoardID))
        {
            PlayerPrefs.SetInt(_LeaderBoardID, isHaveGottenGift);
        }

        isHaveGottenGift = PlayerPrefs.GetInt(_LeaderBoardID, 0);

        if (BBase.RefeshIsOKByDay(_LeaderBoardID + "RefreshTime"))
        {
            isHaveGottenGift = 0;
            PlayerPrefs.SetInt(_LeaderBoardID, isHaveGottenGift);
        }

        if (isHaveGottenGift == 1)
        {
            return false;
        }

        if (GiftInfo != null)
        {
            ILeaderBoardGiftInfo mInfo = GiftInfo.GiftInfo(_Rank);

            if (!object.ReferenceEquals(mInfo, null))
            {
                // The id comes from the field that matches this leaderboard; for example, id "2"
                // gives CombatPointGiftID.
                _GiftId = GetGiftIdByLeaderBoardId(_LeaderBoardID, mInfo);
                return true;
            }
        }
        return false;
    }

    public void HaveGottenGift(string _LeaderBoardID)
    {
        // Marks this leaderboard's gift as claimed until the next daily reset in
        // GetGiftByLeaderBoardIDAndRank.
        isHaveGottenGift = 1;
        PlayerPrefs.SetInt(_LeaderBoardID, isHaveGottenGift);
    }

    public void GetGiftInfoByRank(int _Rank, out ILeaderBoardGiftInfo _GiftInfo)
    {
        if (GiftInfo != null)
        {
            _GiftInfo = GiftInfo.GiftInfo(_Rank);
        }
        else
        { _GiftInfo = null; }
    }
    
    private void InitTestScore()
    {
        if (object.ReferenceEquals(mTestScoreItem, null))
        {
            mTestScoreItem = new List<SDKConection.SDKScoreMsg>();
        }
        // The list is filled only once, because both getters call InitTestScore only while
        // mTestScoreItem is null.
        for (int i = 1; i <= 100; i++)
        {
            SDKConection.SDKScoreMsg tmpScoreMsg = new SDKConection.SDKScoreMsg();
            tmpScoreMsg.UserID = string.Format("UserId : {0}", i);
            tmpScoreMsg.UserName = string.Format("UserName : {0}", i);
            tmpScoreMsg.UserRank = i;
            // Scores fall as rank rises: rank 1 gets 9899, rank 64 gets 3536 and rank 100 gets
            // -100.
            tmpScoreMsg.UserScore = (100 - i) * 100 - i;
            tmpScoreMsg.UserIcon = null;

            mTestScoreItem.Add(tmpScoreMsg);
        }
    }

    public List<SDKConection.SDKScoreMsg> GetTestScore()
    {
        if (object.ReferenceEquals(mTestScoreItem, null))
        {
            InitTestScore();
        }
        return mTestScoreItem;
    }

    public SDKConection.SDKScoreMsg GetTestLocalScore()
    {
        if (object.ReferenceEquals(mTestScoreItem, null))
        {
            InitTestScore();
        }
        // Index 63 is the entry with rank 64.
        return mTestScoreItem[63];
    }

    private int GetGiftIdByLeaderBoardId(string _LeaderBoardID, ILeaderBoardGiftInfo _GiftInfo)
    {
        int rGiftId = 0;

        if (object.ReferenceEquals(_GiftInfo, null))
        {
            return rGiftId;
        }
        switch (_LeaderBoardID)
        {
            case CRankingLeaderBoardId:
                {
                    rGiftId = _GiftInfo.RankingGiftID;
                }
                break;
            case CCombatPointLeaderBoardId:
                {
                    rGiftId = _GiftInfo.CombatPointGiftID;
                }
                break;
            case CKillingCountLeaderBoardId:
                {
                    rGiftId = _GiftInfo.KillingCountGiftID;
                }
                break;
            default:
                break;
        }

        return rGiftId;
    }

    #region ILeaderBoardSDKHandle

    //排行
    public List<SDKConection.SDKScoreMsg> GetWebLeaderBoardMsgList(string _LeaderBoardID)
    {
        List<SDKConection.SDKScoreMsg> rReturnValue = null;

        // Returns null when no score handler was found for the platform.
        if (!object.ReferenceEquals(this.ScoreHandle, null))
        {
            rReturnValue = this.ScoreHandle.GetWebLeaderBoardMsgList(_LeaderBoardID);
        }
        return rReturnValue;
    }
    public SDKConection.SDKScoreMsg GetWebUserLeaderBoardMsg(string _LeaderBoardID)
    {
        SDKConection.SDKScoreMsg rReturnValue = null;
        if (!object.ReferenceEquals(this.ScoreHandle, null))
        {
            rReturnValue = this.ScoreHandle.GetWebUserLeaderBoardMsg(_LeaderBoardID);
        }
        return rReturnValue;
    }
    public void CommitUserScore(string _LeaderBoardID, int _Score)
    {
        if (!object.ReferenceEquals(this.ScoreHandle, null))
        {
            this.ScoreHandle.CommitUserScore(_LeaderBoardID, _Score);
        }
    }
    #endregion

    #region PaySDK

    public void InitPaySDK()
    {
        // Only Android sets up a payment SDK; PayDebug needs no setup, and iPhone and the Windows
        // editor do nothing here.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (AStorePayManager != null)
            {
                switch (AStorePayManager.SDKType)
                {
                    case ESDKType.EST_PayDebug:
                        break;
                    case ESDKType.EST_Mzyw:
                        {
                            InitMzywSDK();
                        }
                        break;
                    case ESDKType.EST_Ydmm:
                        {
                            MmInitSDK();
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {

        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {

        }
    }
    /// <summary>
    ///  mzyw_pay
    /// </summary>
    /// <param name="_IsLogin">  默认为已登录 </param>
    public void InitMzywSDK(bool _IsLogin = true)
    {
        try
        {
            if (mMzyw_SDK != null)
            {
                mMzyw_SDK.MzInitSdk(_IsLogin);
            }
        }
        catch (Exception exp)
        {
            Debug.LogError("SDKError:" + exp.Message);
        }
    }

    public void InitMzLogin()
    {
        try
        {
            if (mMzyw_SDK != null)
            {
                mMzyw_SDK.MzLogin();
            }
        }
        catch (Exception exp)
        {
            Debug.LogError("SDKError:" + exp.Message);
        }
    }

    public void MzPay(string _OrderId, int _Money, int _Ratio, string _Goods)
    {
        // Nothing is sent without ICWebCenter.CENTER, whose server id, role level, server name and
        // ACC fill the pay data.
        if (ICWebCenter.CENTER == null)
        {
            return;
        }

        try
        {
            BKMzPayData rPayData = new BKMzPayData(ICWebCenter.CENTER.ServerID,
                                                ICWebCenter.CENTER.RoleLevel,
                                                ICWebCenter.CENTER.ServerName,
                                                ICWebCenter.CENTER.ACC,
                                                _OrderId, _Money,_Ratio,_Goods);

            // If no BKCScheduleAndroidMethod was found, the pay data is built but not sent; SDK
            // exceptions are logged and not rethrown.
            if (mMzyw_SDK != null)
            {
                mMzyw_SDK.MzPay(rPayData);
            }
        }
        catch (Exception exp)
        {
            Debug.LogError("SDKError:" + exp.Message);
        }
    }

    public void MmInitSDK()
    {
        if(object.ReferenceEquals(mYdmm_SDK,null))
        {
            return;
        }

        mYdmm_SDK.InitSDK();
    }

    public IFYdmmInfo GetYdmmInfo(string _Name)
    {
        // Returns null when no BKYdmmSDK was found in Awake.
        IFYdmmInfo rReturnValue = null;
        if (object.ReferenceEquals(this.mYdmm_SDK, null))
        {
            return rReturnValue;
        }

        rReturnValue = mYdmm_SDK.GetYdmmInfo(_Name);

        return rReturnValue;
    }

    public BKYdmmSDK GetYdmmSDK()
    {
        return this.mYdmm_SDK;
    }

    #endregion
}
