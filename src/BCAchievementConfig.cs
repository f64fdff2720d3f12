/*
 * Loads achievement rows into a keyed table through BCInfo.
 */
using UnityEngine;

public class BCAchievementConfig : BCInfo<IFAchievement>
{

    protected override void Start()
    {
        base.Start();
    }
}
