/*
 * When a map cell is enabled, each BGMapItem under it, inactive ones included, is shown with a
 * chance of Factor times the map's FactorNow percent.
 */
using UnityEngine;

/// <summary>
/// obj at map system
/// </summary>
public class BGMapCell : MonoBehaviour
{
    protected BGMapItem[] Items;
    protected BGMap mOwner;

    void Awake()
    {
        Items = transform.GetComponentsInChildren<BGMapItem>(true);
        mOwner = GetComponentInParent<BGMap>();
    }

    void OnEnable()
    {
        float _fFactor = 1f;
        if (mOwner != null)
        {
            _fFactor = mOwner.FactorNow;
        }

        foreach (BGMapItem _info in Items)
        {
            // With Factor 50 an item shows half the time; in the map's EX mode with FactorCrt 0.2
            // the chance drops to 10%.
            _info.gameObject.SetActive(UnityEngine.Random.Range(0,100)<_info.Factor * _fFactor );
        }
    }
}

/// <summary>
/// map item
/// </summary>
public class BGMapItem : MonoBehaviour
{
    public float Factor = 50f;
}
