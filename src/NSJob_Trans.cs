/*
 * A job that moves OwnerTrans's local position from From to To over Duration seconds. It updates
 * about every 0.03 seconds and snaps to To at the end.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NFrame/Flow/Job_trans")]
public class NSJob_Trans : NSJob
{
    public Vector3 From;
    public Vector3 To;
    public AnimationCurve Curve;

    public override void Begin(EventForJob _event)
    {
        if (OwnerTrans != null )
        {
            base.Begin(_event);
        }
        else
        {
            mOnEnd = _event;
            OnEnd();
        }
    }

    public override IEnumerator JobRuner()
    {
        OwnerTrans.localPosition = From;
        Vector3 _dist = To - From;

        float _initTime = Time.time;

        float _x = (Time.time - _initTime) / Duration;
        float _y = 0; 

        while (Time.time - _initTime < Duration)
        {
            _x = (Time.time - _initTime) / Duration;
            _y = Curve.Evaluate(_x);

            // With From (0,0,0), To (10,0,0) and a curve value of 0.25, the position is (2.5,0,0).
            // Curve values outside 0 to 1 overshoot.
            OwnerTrans.localPosition = From + _dist * _y; 
            
            yield return new WaitForSeconds(0.03f);
        }

        OwnerTrans.localPosition = To;

        yield return 1;
    }     
}
