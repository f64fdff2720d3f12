/*
 * Fires pooled missiles from the MOD prototype on a timer while open. Open restarts LaunchRunner,
 * which waits delay seconds and then launches CountPerLoop missiles every duration seconds. Each
 * missile starts at this transform and is turned by a random angle. Close stops the runner.
 */
using UnityEngine;
using System.Collections;

public class BMLauncher : BCombater {

	public BMutor			MOD;
	public int				CountPerLoop = 1;
	public float			LaunchAngle = 15f;

	private float			_opentime;
	private float			_lastfire;

	public override void Open()
	{
		base.Open();
		_opentime = Time.time;
		_lastfire = Time.time;
		// Stopping first keeps a second Open from running two launch loops at once.
		StopAllCoroutines ();
		StartCoroutine (LaunchRunner ());
	}
	public override void Close()
	{
		base.Close();
		StopAllCoroutines ();
	}

	void Launch()
	{
		BUCamp.CampType _camp = BUCamp.CampType.ctNaan;
		if (Owner != null) {
			_camp = Owner.Camp;
		}
		for (int _c = 0; _c < CountPerLoop; _c++) {
			if (MOD != null) {
				BMutor _missile = BPoolMan.POOL["Missile"].Create<BMutor> (MOD);
				_missile.transform.position = transform.position;
				// Random turn about Z. For example, LaunchAngle 15 gives any angle from -15 to 15
				// degrees.
				_missile.transform.rotation = transform.rotation * Quaternion.AngleAxis(Random.Range(-1f * LaunchAngle,LaunchAngle),Vector3.forward);
                // Fired with the owner's GameObject, or with null when there is no owner.
                _missile.Fire(Owner == null ? null : Owner.gameObject);
				OnLoopShot ();
                AddAttacky(_missile.gameObject, CountPerLoop);
			}
		}
	}
	IEnumerator LaunchRunner()
	{
		yield return new WaitForSeconds (delay);
		while (true) {
			Launch();
			yield return new WaitForSeconds (duration);
		}
	}
}
