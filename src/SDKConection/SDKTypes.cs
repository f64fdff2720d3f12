/*
 * Declares the SDK contracts. IMarketSDKHandle.Buy reports its result through a SellBack_DiamStore
 * callback carrying the identity ID, a success flag and a message. IScoreSDKHandle reads
 * leaderboards and commits scores. SdkDataListener holds the enums that tag analytics events.
 */
namespace SDKConection
{
    public enum GoodsType : int
    {
        gtDiamond = 1,
        gtGiftBag = 2,
        /// <summary>
        /// gtExchange and gtGift are aliases of gtDiamond (1) and gtGiftBag (2).
        /// </summary>
        gtExchange = gtDiamond,
        gtGift = gtGiftBag,
    }

    public interface IMarketSDKHandle
    {
        void Buy(string _IdentityID, SellBack_DiamStore _SellBack);
    }

    public interface IScoreSDKHandle
    {
        string ScoreID { get; }
        System.Collections.Generic.List<SDKScoreMsg> GetWebLeaderBoardMsgList(string _LeaderBoardID);
        SDKScoreMsg GetWebUserLeaderBoardMsg(string _LeaderBoardID);
        bool IsLogin { get; }
        bool IsLoaded { get; }
        void CommitUserScore(string _LeaderBoardID, int _Score);
    }

    public delegate void SellBack_DiamStore(string _IdentityID, bool SellingOK, string Msg);
    /// <summary>
    /// Unlike SellBack_DiamStore, this callback returns a whole PayData rather than an identity
    /// string.
    /// </summary>
    public delegate void SellBack_NormalStore(PayData Data, bool SellingOK, string Msg);
}

namespace SdkDataListener
{
    [System.Serializable]
    public enum EnDataType : int
    {
        None = 0,
        TalkingData = 1,
        OtherData = 2,
    }

    public enum EventIDType : int
    {
        eItNone = 0,
        eItGame = 1,
    }

    public enum EventLabelType : int
    {
        eltNone = 0,
        eltExpend = 1,
        eltProduction = 2,
        eltLevel = 3,
    }
}
