/*
 * One leaderboard entry: user id, name, rank, score and avatar texture.
 */
using UnityEngine;

namespace SDKConection
{
    public class SDKScoreMsg
    {
        public string UserID;
        public string UserName;
        public int UserRank;
        public long UserScore;
        public Texture2D UserIcon;
    }
}
