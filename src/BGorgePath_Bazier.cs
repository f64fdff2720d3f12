/*
 * Fills the path with a Catmull-Rom segment from the local origin to Destn. Its outer control
 * points lie ten times Refence1's offset behind the start and ten times (Destn minus Refence2)
 * beyond the end.
 */
using UnityEngine;

public class BGorgePath_Bazier : BGorgePath {
	public Transform Refence1;
	public Transform Refence2;
	public int SmoothCount;

	protected override void VectorFill() {
		mVectors.Clear();
		var p1 = Vector3.zero;
		var p2 = Destn;
		if (Refence1 != null) {
			p1 = Refence1.localPosition;
		}
		if (Refence2 != null) {
			p2 = Refence2.localPosition;
		}
		var p0 = Vector3.zero - p1 * 10;
		var p3 = Vector3.zero;
		var p4 = Destn;
		var p5 = Destn + (Destn - p2) * 10;
		Vector3 Bezier = Vector3.zero;
		if (SmoothCount < 2) {
			SmoothCount = 2;
		}
		float t = 0;
		// Samples t = i/SmoothCount, then appends Destn. SmoothCount 4 gives t of 0, 0.25, 0.5 and
		// 0.75 plus Destn, five points in all, starting at the origin.
		for (int i = 0; i < SmoothCount; i++) {
			t = 1f * i / SmoothCount;
			Bezier = 0.5f * ((2f * p3) + (-p0 + p4) * t + (2f * p0 - 5f * p3 + 4 * p4 - p5) * t * t + (-p0 + 3f * p3 - 3f * p4 + p5) * t * t * t);
			mVectors.Add(Bezier);
		}
		mVectors.Add(Destn);
	}
	protected override void OnDrawGizmos() {
		base.OnDrawGizmos();
		Gizmos.color = Color.cyan;
		Gizmos.DrawSphere(Refence1.position, 0.1f);
		Gizmos.DrawSphere(Refence2.position, 0.1f);
	}
}
