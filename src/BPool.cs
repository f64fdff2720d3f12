/*
 * Pools GameObjects per model prefab. BPool keeps one BPGOBasket per model, and each basket hands
 * out instances and tracks them as live or dead. A BPListener is added to every new instance, and
 * it reports to its owner when the instance is disabled, which moves the instance to the dead list
 * for later reuse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BPGOBasket : MonoBehaviour
{
    public GameObject Mod;
    public float CostodyDuration = 10;
    public List<GameObject> mLives = new List<GameObject>();
    public List<GameObject> mDeads = new List<GameObject>();

    public GameObject GetOne()
    {
        GameObject ll = null;
        // Dead instances are reused only once more than 15 are waiting; below that a fresh copy is
        // made. A destroyed entry at the head is dropped, and a new copy is made instead.
        if (mDeads.Count > 15)
        {
            ll = mDeads[0];
            if (ll != null)
            {
                mLives.Add(ll);
                mDeads.RemoveAt(0);
                ll.SetActive(true);

                return ll;
            }
            mDeads.RemoveAt(0);
        }

        ll = (GameObject)GameObject.Instantiate(Mod);
        ll.transform.parent = transform;
        ll.AddComponent<BPListener>();
        mLives.Add(ll);

        return ll;
    }

    public void OneDead(GameObject _ob)
    {
        if (mLives.Contains(_ob))
        {
            mDeads.Add(_ob);
            mLives.Remove(_ob);
        }
    }

    IEnumerator CostodayRunner()
    {
        while (true)
        {
            yield return new WaitForSeconds(CostodyDuration);
            // Every CostodyDuration seconds while this coroutine runs, the oldest dead instances
            // are destroyed until at most 20 remain.
            while (mDeads.Count > 20)
            {
                Destroy(mDeads[0]);
                mDeads.RemoveAt(0);
            }
        }
    }
}

public class BPListener : BASub<BPGOBasket>
{

    void OnDisable()
    {
        if (Owner != null)
        {
            Owner.OneDead(gameObject);
        }
    }
}
public class BPool : MonoBehaviour
{
    public string PoolTag = "Unit";
    public Dictionary<GameObject, BPGOBasket> mBaskets = new Dictionary<GameObject, BPGOBasket>();
    public float CostodyDuration = 20;
    public T Create<T>(T _mod)
        where T : MonoBehaviour
    {
        if (_mod == null) return null;

        GameObject go = Create(_mod.gameObject);

        return go.GetComponent<T>();
    }

    public GameObject Create(GameObject _mod)
    {
        BPGOBasket ll = null;
        // The model object itself is the key, so each prefab gets its own basket under a child
        // named from the model.
        if (mBaskets.ContainsKey(_mod.gameObject))
        {
            ll = mBaskets[_mod.gameObject];
        }
        else
        {
            ll = new GameObject("PoolOf_" + _mod.name) { transform = { parent = transform, } }.AddComponent<BPGOBasket>();
            ll.Mod = _mod.gameObject;
            mBaskets.Add(_mod.gameObject, ll);
        }

        if (ll != null)
        {
            return ll.GetOne();
        }

        return null;
    }

}
