/*
 * DoTest opens attack point AP for Life when Open is set, and otherwise closes it on the tested
 * attacker.
 */
using UnityEngine;

[AddComponentMenu("SOLDANEX/TEST/AttackerTest")]
public class BUTTTTUnitAttacker : NFTest<BUAttacker>
{
    public string AP;
    public float Life = 0;
    public bool Open;
    protected override void DoTest()
    {
        if (Open)
            Owner.Open(AP, Life);
        else
            Owner.Close(AP);
    }
}
