/*
 * Links itself to a BLaser among its children, inactive ones included. It runs that laser's
 * ColliderRunner on this component so that Close can stop it.
 */
using UnityEngine;

public class BLaserCollisionCtrl : MonoBehaviour {
	public BLaser CurLaser;

	private void Awake() {
		CurLaser = GetComponentInChildren<BLaser>(true);
		if (CurLaser != null) {
			CurLaser.ColisionControl = this;
		}
	}
	public void Open() {
		if (CurLaser != null) {
			StartCoroutine(CurLaser.ColliderRunner());
		}
	}
	public void Close() {
		StopAllCoroutines();
	}
}
