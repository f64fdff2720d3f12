/*
 * Homing missile with two modes. Auto mode adds a BUDetector in Awake. Locked mode runs
 * TargetLocker, which every DetectSmart seconds points the tracker at the transform given to Lock.
 */
using UnityEngine;
using System.Collections;

public class BMMissile : BMutor {

	public enum BMLockType
	{
		mtAuto,
		mtLocked,
	}

	public BMLockType			LockType;
	public float				DetectRange = 4f;
	public float				DetectSmart = 0.2f;

	protected BUDetector		mDetactor;


	protected Transform			mLocked;

	protected override void Awake()
	{
		base.Awake ();
		if (LockType == BMLockType.mtAuto) {
			mDetactor = BUDetector.AddDetact (transform, SelfCamp, DetectRange, DetectSmart);
		} else {
			StartCoroutine(TargetLocker());
		}
	}
	IEnumerator TargetLocker()
	{
		while (true) {
			if (mLocked != null) {
				// Does nothing on ticks where no target is locked or the locked object is gone.
				mTracer.SetDenst(mLocked.position);
			}
			yield return new WaitForSeconds(DetectSmart);
		}
	}
	/// <summary>
	/// Reset sets LockType back to auto and restarts TargetLocker, so after any reset the locker
	/// runs whichever mode Awake picked.
	/// </summary>
	protected override void Reset()
	{
		base.Reset ();
		if (mDetactor != null) {
			mDetactor.SetCamp (SelfCamp).Reset ();
			mDetactor.gameObject.layer = gameObject.layer;
		}
        LockType = BMLockType.mtAuto;
		StopAllCoroutines ();
		StartCoroutine (TargetLocker ());
	}
	public void Lock(Transform _target)
	{
		mLocked = _target;
	}
}
