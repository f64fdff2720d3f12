/*
 * Opens a radar that locks up to MaxForLock objects within LockRange for the owner's camp. Each
 * launch fires one laser per locked object with TargetRefence set, so each beam follows its own
 * target.
 */
using UnityEngine;

public class BLaserGun_Radar : BLaserGun {
	public int MaxForLock = 4;
	public float LockRange = 2f;

	protected BPRadar mRadar;

	public override void Open() {
		base.Open();
		if (Owner != null) {
			mRadar = BPRadar.AddRadar(transform, MaxForLock, LockRange, Owner.Camp);
			mRadar.Reset();
		}
	}
	protected override void LaserLauncher() {
		// Without an owner no radar exists, so nothing is fired.
		if (mRadar != null) {
			for (int i = 0; i < mRadar.mObjects.Count; i++) {
				var _goLaser = Instantiate(Mod_Laser);
				var _cLaserEmit = _goLaser.GetComponentInChildren<BLaser>();
				_goLaser.transform.SetParent(transform);
				_goLaser.transform.localPosition = Vector3.zero;
				_goLaser.transform.localRotation = Quaternion.identity;
				_cLaserEmit.TargetRefence = mRadar.mObjects[i].transform;
				_cLaserEmit.Open();
				_cLaserEmit.Fire(Owner == null ? null : Owner.gameObject);
				OnLoopShot();
				AddAttacky(_cLaserEmit.gameObject, 1);
			}
		}
	}
}
