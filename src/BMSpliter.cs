/*
 * Projectile that splits into homing children. After firing, it waits TimeForLock seconds and then
 * until its tracker reports tsMoter. It then launches one pooled BMMissile per object its BPRadar
 * holds, locking each child on one object. Afterwards it calls Dead with drSelf, 0.2 s later, or 2
 * s later when the radar held nothing. The radar is created once in Awake and reset on each reuse.
 */
using UnityEngine;
using System.Collections;

public class BMSpliter : BMutor {

	public BMMissile		Mod_Missile;
	public int				MaxForLock = 4;
	public float			LockRange = 2f;
	public float			TimeForLock = 4f;

	public float				DetectRange = 4f;
	public float				DetectSmart = 0.2f;

	/// <summary>
	/// Set false when the lock wait ends, then true once at least one target is found.
	/// </summary>
	public bool					HasSplite;

	protected BPRadar			mRadar;
    
	protected override void Awake()
	{
		base.Awake();
		mRadar = BPRadar.AddRadar (transform, MaxForLock, LockRange, SelfCamp);
	}
	protected override void OnFire(GameObject _ob)
	{
		base.OnFire (_ob);
		StartCoroutine (MotherLauncher ());
	}
	protected override void Reset()
	{
		base.Reset ();
		if (mRadar != null) {
			mRadar.Reset();
		}
	}
	IEnumerator MotherLauncher()
	{
		yield return new WaitForSeconds (TimeForLock);
		HasSplite = false;

        // Polled each frame. If the tracker never reaches tsMoter, no children launch and Dead is
        // never called from here.
        while (mTracer.State != BPTrackeState.tsMoter)
        {
            yield return 0;
        }

        // The target count is taken once, so objects the radar gains later are ignored. Zero
        // targets means no children.
        int _count = mRadar.mObjects.Count;
		HasSplite = _count > 0;

		if (Mod_Missile != null) {
			for (int i = 0; i < _count; i++) {
                BMMissile _missile = BPoolMan.POOL["Missile"].Create<BMMissile>(Mod_Missile);
                _missile.transform.position = transform.TransformPoint(Vector3.up * 0.5f);
                // Spread grows with the target count. For example, 3 targets give a random whole
                // angle from -24 to 23 degrees, since the integer Random.Range excludes its upper
                // bound.
                _missile.transform.rotation = transform.rotation * Quaternion.AngleAxis(Random.Range(-1*_count * 8, _count * 8), Vector3.forward);
                _missile.Fire(mOwner == null ? null : mOwner.gameObject);
                _missile.Lock(mRadar.mObjects[i].transform);
                // Its Target is the same radar object the child is locked onto.
                BCAttacky.AddAttacky(_missile.gameObject, mUnitOwner, 9999).Target = mRadar.mObjects[i].gameObject;
			}
		}
        if (HasSplite) { yield return new WaitForSeconds(0.2f); Dead(BB.BBDeadResult.drSelf);}
		else { yield return new WaitForSeconds(2f); Dead(BB.BBDeadResult.drSelf);}
	}
}
