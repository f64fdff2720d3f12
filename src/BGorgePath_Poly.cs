using UnityEngine;

/// <summary>
/// Path through each reference in order, split into steps of Spacing.
/// </summary>
public class BGorgePath_Poly : BGorgePath {
	public Transform[] Refences;
	public float Spacing = 1f;

	protected override void VectorFill() {
		mVectors.Clear();
		mVectors.Add(Vector3.zero);
		for (int i = 0; i < Refences.Length; i++) {
			FillTo(Refences[i].localPosition);
		}
		FillTo(Destn);
	}
	private void FillTo(Vector3 _pos) {
		Vector3 origen = Vector3.zero;
		if (mVectors.Count < 1) {
			origen = Vector3.zero;
		} else {
			origen = mVectors[mVectors.Count - 1];
		}
		Vector3 next;
		Vector3 path = (_pos - origen).normalized;
		// Stops once within Spacing of the target, then adds the target itself unless the 20%
		// snap below already did.
		while (Vector3.Distance(origen, _pos) > Spacing) {
			next = origen + path * Spacing;
			// Snaps to the target when the next step lands within 20% of Spacing of it.
			if (Vector3.Distance(next, _pos) < Spacing * 0.2f) {
				mVectors.Add(_pos);
				return;
			}
			mVectors.Add(next);
			origen = next;
		}
		mVectors.Add(_pos);
	}
}
