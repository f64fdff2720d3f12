/*
 * Moves the AI owner in a sine wave: a base point advances along the start direction at Speed, and
 * the position is that point plus Wave*sin(Freq*t) along the perpendicular.
 */
using UnityEngine;

[AddComponentMenu("SOLDANEX/AI/Step/DriverSin")]
public class BADrive_Sin : BAIDriver
{
	public float Wave=1f;
	public float Freq=1f;
	
	float mBeginTime;
	Vector3 mBeginDir;
	Vector3 mNormal;
	Vector3 mNowXXXAsix;
	protected override void OnBegin ()
	{
		base.OnBegin ();
		mBeginDir=BPMoveDirector.AddDirector(Owner.AI.OwnerTrans).MoveDir;
		mNormal=Quaternion.AngleAxis(90,Vector3.forward)*mBeginDir;
		mBeginTime=Time.time;
		mNowXXXAsix=AI.OwnerTrans.position;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(State!=BAIDriveState.dsRuning)return;
		
		float t=Time.time-mBeginTime;
	
		
		// Freq is in radians per second, so with Freq 1 the offset peaks at Wave after about 1.57
		// s.
		float sinY=Wave*Mathf.Sin(Freq*(Time.time-mBeginTime));
		Vector3 xxx=mBeginDir*Speed*Time.deltaTime;
		mNowXXXAsix+=xxx;
		
		AI.OwnerTrans.position=(mNowXXXAsix+mNormal*sinY);
	}
}
