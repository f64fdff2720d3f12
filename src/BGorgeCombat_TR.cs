using System.Collections.Generic;

using UnityEngine;

public class BGorgeCombat_TR : BASub<BGorge> {
	public List<Transform> subs = new List<Transform>();

	/// <summary>
	/// Creates anchors as the point list grows; extra anchors from a longer earlier path are
	/// destroyed and removed.
	/// </summary>
	public void Refresh(List<Vector3> _vectors) {
		for (int i = 0; i < _vectors.Count; i++) {
			if (subs.Count <= i) {
				var one = new GameObject("TR" + i);
				var tr = one.transform;
				tr.parent = transform;
				tr.localPosition = _vectors[i];
				subs.Add(tr);
			} else {
				subs[i].localPosition = _vectors[i];
			}
		}
		for (int i = subs.Count - 1; i >= _vectors.Count; i--) {
			if (subs[i] != null) Object.Destroy(subs[i].gameObject);
			subs.RemoveAt(i);
		}
	}
}
