/*
 * A single scene-wide manager, reachable through POOL once Awake has run, maps string tags to
 * BPool components. The first time a tag is requested through the indexer, it creates a child
 * GameObject holding a new pool for that tag.
 */
using UnityEngine;
using System.Collections.Generic;
public class BPoolMan : MonoBehaviour
{
    public static BPoolMan POOL;

    public Dictionary<string, BPool> Pools = new Dictionary<string, BPool>();

    private void Awake()
    {
        POOL = this;
    }

    public BPool this[string tag]
    {
        get
        {
            if (Pools.ContainsKey(tag))
            {
                return Pools[tag];
            }

            return CreatePool(tag);
        }
    }

    protected BPool CreatePool(string tag)
    {
        if (Pools.ContainsKey(tag))
        {
            return Pools[tag];
        }

        GameObject poolgo = new GameObject("POOL_" + tag);
        poolgo.transform.parent = transform;

        BPool pp = poolgo.AddComponent<BPool>();
        pp.PoolTag = tag;
        Pools.Add(tag, pp);

        return pp;
    }
}
