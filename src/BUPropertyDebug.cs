/*
 * Caches the required BUUnit on Awake and exposes ATT, MaxHP, NowHP and a Top offset as inspector
 * fields.
 */
using UnityEngine;

[AddComponentMenu("SOLDANEX/TEST/单位属性修改..")]
[RequireComponent(typeof(BUUnit))]
public class BUPropertyDebug : MonoBehaviour
{
    BUUnit mOwner;
    public float ATT;
    public float MaxHP;
    public float NowHP;
     

    void Awake()
    {
        mOwner = GetComponent<BUUnit>();
    }
    public Vector2 Top = new Vector2(0, 300);
}
