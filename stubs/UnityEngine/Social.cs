// Stand-in for UnityEngine.Social and UnityEngine.SocialPlatforms (Game Center): no user is signed in and no platform answers.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
        Texture2D image { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IScore
    {
        string leaderboardID { get; set; }
        long value { get; set; }
        string userID { get; }
        int rank { get; }
    }

    public interface ILeaderboard
    {
        string id { get; set; }
        void LoadScores(Action<bool> callback);
        bool loading { get; }
        IScore localUserScore { get; }
        IScore[] scores { get; }
    }

    internal sealed class SignedOutUser : ILocalUser
    {
        public string userName { get { return ""; } }
        public string id { get { return "0"; } }
        public Texture2D image { get { return null; } }
        public bool authenticated { get { return false; } }
        // There is no Game Center account on this machine: sign-in always fails.
        public void Authenticate(Action<bool> callback) { if (callback != null) callback(false); }
    }

    internal sealed class BlankScore : IScore
    {
        public string leaderboardID { get; set; }
        public long value { get; set; }
        public string userID { get { return "0"; } }
        public int rank { get { return 0; } }
    }

    internal sealed class UnreachableLeaderboard : ILeaderboard
    {
        readonly BlankScore m_Local = new BlankScore();
        public string id { get; set; }
        public bool loading { get { return false; } }
        public IScore localUserScore { get { return m_Local; } }
        public IScore[] scores { get; private set; } = new IScore[0];
        // Loading needs a signed-in user, so it fails with no scores.
        public void LoadScores(Action<bool> callback) { if (callback != null) callback(false); }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static readonly ILocalUser s_LocalUser = new SignedOutUser();
        public static ILocalUser localUser { get { return s_LocalUser; } }
        /// <summary>
        /// Unity's leaderboards load their scores from the active social platform. Each leaderboard
        /// here fails in LoadScores at once, inside the call. It keeps an empty scores array and a
        /// blank localUserScore with rank 0.
        /// </summary>
        public static ILeaderboard CreateLeaderboard() { return new UnreachableLeaderboard(); }
        // No profiles can be fetched without a signed-in user.
        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) { if (callback != null) callback(new IUserProfile[0]); }
    }
}
