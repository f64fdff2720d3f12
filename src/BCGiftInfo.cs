/*
 * Loads gift rows into a keyed IFGift table through BCInfo.
 */
using UnityEngine;

public class BCGiftInfo : BCInfo<IFGift>
{

    protected override void Start()
    {
        base.Start();
    }
}
