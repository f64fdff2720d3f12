/*
 * Test hook that asks its owner to create the level named in levelloaded.
 */
using UnityEngine;

public class BCTTLevelDict : NFTest<BCLevelDict>
{
    public string levelloaded;
    protected override void DoTest()
    {
        Owner.CreateLevel(levelloaded);
    }

}
