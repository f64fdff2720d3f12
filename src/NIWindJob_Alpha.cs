/*
 * Fades its owner's Alpha from From to To over Duration, shaping progress with Curve sampled every
 * 0.02 seconds, then sets it exactly to To.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("NFrame/NI/Window/Job/Alpha")]
public class NIWindJob_Alpha : NIWindowJob 
{
	
	public float From;
	public float To;
	
	public AnimationCurve Curve;
	

	public override void Begin()
	{
		// With no owner, the job ends at once instead of running.
		if (Owner != null)
		{
			base.Begin();
		}
		else { End(); }
	}
	
	public override IEnumerator JobRuner ()
	{
		Owner.Alpha = From;
		
		float _initTime = Time.time;
		
		float _x = (Time.time - _initTime) / Duration;
		
		float _y = 0f;
		
		float _dist = To - From;
		
		while (Time.time - _initTime < Duration)
		{
			// For example, halfway through a Duration of 1 s, _x is 0.5 and Alpha becomes From +
			// (To − From) × Curve(0.5).
			_x = (Time.time - _initTime) / Duration; 
			_y = Curve.Evaluate(_x);
			Owner.Alpha = From + _dist * _y;
			yield return new WaitForSeconds(0.02f);
		}
		
		Owner.Alpha = To;
		
		yield return 1;
	}
}
