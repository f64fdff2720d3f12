using System.Collections.Generic;
using DG.Tweening;

using UnityEngine;

/// <summary>
/// Holds the beam path as local points starting at this transform.
/// </summary>
public class BGorgePath : MonoBehaviour {
	public Vector3 Destn;
	public float Repath = 1f;
	protected List<Vector3> mVectors = new List<Vector3>();

	public List<Vector3> Vectors {
		get {
			return mVectors;
		}
	}

	public bool Refresh(Vector3 _destn) {
		// Path points are local, so the target is converted into this transform's space.
		_destn = transform.InverseTransformPoint(_destn);
		// Destn follows the target once it is at least Repath away from the current end; smaller
		// moves keep the old end.
		if (Vector3.Distance(Destn, _destn) >= Repath) {
			Destn = _destn;
		}
		VectorFill();
		return true;
	}
	protected virtual void VectorFill() {
		mVectors.Clear();
		mVectors.Add(Vector3.zero);
	}
	protected virtual void OnDrawGizmos() {
		Gizmos.color = Color.cyan;
		Gizmos.DrawCube(transform.position, Vector3.one * 0.1f);
	}
}
