/*
 * Decides whether two units are allies, based on their camp values.
 */
using UnityEngine;

public static class BUCamp
{
    /// <summary>
    /// 战斗物阵营属性
    /// </summary>
    public enum CampType
    {
        ctNaan=0,
        /// <summary>
        /// 玩家阵营
        /// </summary>
        ctHero = 1,
        /// <summary>
        /// 敌机阵营
        /// </summary>
        ctEnemy = 3,
    }

    public static bool CampFriend(CampType p1, CampType p2)
    {
        // Only hero or enemy camps can be friends, and only with the same camp. ctNaan is never
        // friendly, even with itself.
        return (p1 == CampType.ctHero || p1 == CampType.ctEnemy)
            && p1 == p2;
    }

    public static bool CampFriend(BUUnit _u1, BUUnit _u2)
    {
        // A missing unit is never treated as a friend.
        if (_u1 == null || _u2 == null)
            return false;

        return CampFriend(_u1.Camp, _u2.Camp);
    }
}
