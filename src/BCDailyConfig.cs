/*
 * Loads daily task rows into a keyed table through BCInfo.
 */
using UnityEngine;

public class BCDailyConfig : BCInfo<IFDaily>
{

    protected override void Start()
    {
        base.Start();
    }
}
