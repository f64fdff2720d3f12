/*
 * Pressing P adds a fixed buff string with life 10 to Owner.
 */
using UnityEngine;

public class BUTTTTBuff : NFTest<BUUnit>
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            BUBuffEx.AddBuff(Owner, "2=,99", 10);
        }
    }
}
