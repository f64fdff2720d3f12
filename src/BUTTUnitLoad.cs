/*
 * DoTest fetches the Enemy007 model and spawns a copy from the Unit pool. It parents the copy here
 * at zero local position and rotation, then passes Info to its BUUnit, whose LoadInfo revives it.
 */
using UnityEngine;

public class BUTTUnitLoad : NFTest<MonoBehaviour>
{
    public IFEnemy Info;
    protected override void DoTest()
    {
        GameObject _res = BRResourceMan.GetMod("Unit", "Enemy007");
        if (_res != null)
        {
            GameObject NowCloneRes = BPoolMan.POOL["Unit"].Create(_res);
            if (NowCloneRes != null)
            {
                NowCloneRes.transform.parent = transform;
                NowCloneRes.transform.localPosition = Vector3.zero;
                NowCloneRes.transform.localRotation = Quaternion.identity;
            }
            BUUnit unit = NowCloneRes.GetComponent<BUUnit>();
            if (unit != null) unit.LoadInfo(Info);
        }
    }
}
