/*
 * Base projectile. Awake builds a facing helper and a movement tracker and disables the collider.
 * Each OnFire calls Reset, which re-arms the projectile: the tracker is aimed along the owner's
 * up, the owner's camp is copied, the tracker is reconfigured, and the collider stays off until
 * TriggerDelay seconds have passed.
 */
using UnityEngine;

public class BMutor : BB {

	public enum BBProtectedType
	{
		ptNone,
		ptProtection,
	}

	public BUCamp.CampType		SelfCamp;
	public float				MoveSpeed = 8f;
	public float				TurnSpeed = 180f;
	public float				FireLife = 0.5f;
	public float				FireSpeed = 5f;
	/// <summary>
	/// These three values go to SetMoter both in Awake and on every Reset, so changes take effect
	/// on the next fire.
	/// </summary>
	public float				MoterFrequency;
	public float				MoterRange;
	public float				MoterEconm;
	public float				PotectForward = 3f;
	public float				TriggerDelay = 0.2f;
	public BBProtectedType		PType;

	protected BPFacer			mFacer;
	protected BPTracker			mTracer;
	protected BUUnit			mUnitOwner;

	protected override void Awake()
	{
		base.Awake ();
		if (mCollider != null) {
			mCollider.enabled = false;
		}
        mFacer = BPFacer.AddFace(transform, BPFaceType.ftMoveDir).SetPaceSpeed(1080f);
        // The first offset uses the projectile's own up axis. Reset replaces it with the owner's
        // up once there is an owner.
        mTracer = BPTracker.AddTracker(transform, PotectForward * transform.up, MoveSpeed, TurnSpeed);
		mTracer.SetMoter (MoterFrequency, MoterRange, MoterEconm);
		mTracer.SetProtected (PType == BBProtectedType.ptProtection);

	}
	protected virtual void Reset()
	{
		if (mFacer != null) { mFacer.Reset();}
		// With no owner, SelfCamp keeps its previous value and the tracker keeps its old default
		// offset.
		if (mOwner != null) {
			if (mTracer != null) { mTracer.SetDefaultDenst(PotectForward * mOwner.transform.up); }

			mUnitOwner = mOwner.GetComponent<BUUnit>();
			// An owner without a BUUnit falls into the ctNaan camp.
			if (mUnitOwner != null)
			{ SelfCamp = mUnitOwner.Camp; }
			else { SelfCamp = BUCamp.CampType.ctNaan; }
		}

		if (mTracer != null) { mTracer.SetMoter (MoterFrequency, MoterRange, MoterEconm).SetFire(FireLife, FireSpeed).Reset(); }
		if (mCollider != null) { mCollider.enabled =false; }
		// Pairs with the disable above: the collider stays off for TriggerDelay seconds, 0.2 by
		// default, after each fire.
		Invoke ("Trigger", TriggerDelay);
	}
	protected override void OnDead ()
	{
		base.OnDead ();
    }

	void Trigger()
	{
		if (mCollider != null) 
		{
			mCollider.enabled = true;
		}
	}

	protected override void OnFire (GameObject _ob)
	{
		base.OnFire (_ob);
		// Every fire re-arms the projectile, so a pooled instance that is reused starts from fresh
		// settings.
		Reset ();
	}
}
