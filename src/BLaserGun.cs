/*
 * Fires lasers in a loop. Open restarts a coroutine that waits delay, then every duration spawns
 * Mod_Laser here, opens it, fires it for the owner and attaches attack data, until Close stops it.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class BLaserGun : BCombater {
	public GameObject Mod_Laser;

	public override void Open() {
		base.Open();
		// Stopping first keeps a repeated Open from running two loops.
		StopAllCoroutines();
		StartCoroutine(LaunchRunner());
	}
	public override void Close() {
		base.Close();
		StopAllCoroutines();
	}
	private IEnumerator LaunchRunner() {
		yield return new WaitForSeconds(delay);
		while (true) {
			LaserLauncher();
			yield return new WaitForSeconds(duration);
		}
	}
	protected virtual void LaserLauncher() {
		if (Mod_Laser == null) {
			return;
		}
		var _goLaser = Instantiate(Mod_Laser);
		var _cLaserEmit = _goLaser.GetComponentInChildren<BLaser>();
		_goLaser.transform.SetParent(transform);
		_goLaser.transform.localPosition = Vector3.zero;
		_goLaser.transform.localRotation = Quaternion.identity;
		_cLaserEmit.Open();
		_cLaserEmit.Fire(Owner == null ? null : Owner.gameObject);
		OnLoopShot();
		AddAttacky(_cLaserEmit.gameObject, 1);
	}
}
