/*
 * Test hook that runs the base DoTest, then calls Close on Owner.
 */
using UnityEngine;

public class BPLineTTTTTTTT : NFTest<BPLine>
{
    public Transform TGG;

    protected override void DoTest()
    {
        base.DoTest();
        Owner.Close();
    }
}
