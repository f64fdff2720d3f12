/*
 * Spawns item drops at a position: AddDrop starts a coroutine that requests each item's resource
 * and, once it arrives, creates Count drops there as root drops under this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BGDropMan : MonoBehaviour
{
	public float Z;
	public float PickRange = 1f;
	public Vector2 Density = Vector2.one * 5;
	public float Speed = 10;

    #region Temp

    public void AddDrop(BDItemGroup _items, Vector3 _pos)
	{
		if (_items == null)
			return;

		// A null group is ignored, so callers may pass a missing drop group directly.
		StartCoroutine(Dropper(_items.AsArry, _pos));
	}

	IEnumerator Dropper(BDItemData[] _items, Vector3 _pos)
	{
		if (_items != null)
		{
			foreach (var i in _items)
			{
				// Instances are created in the callback whenever the resource is delivered, which
				// is not necessarily within this frame.
				BResourcesManager.GetCloneRes("ItemDrop", i.Info.res, delegate (BResourcesData _Data)
				{
					if (_Data != null)
					{
						for (int j = 0; j < i.Count; j++)
						{
							GameObject go = _Data.GetRes<Transform>().gameObject;
							BGDropItem item = go.GetComponent<BGDropItem>();
							item.transform.SetParent(transform);
							item.transform.position = _pos;

							item.Live(i, go, true);
						}
					}
				});

				// Only one resource request is made per frame.
				yield return 0;
			}
		}
        #endregion

		yield return 1;
    }

}
