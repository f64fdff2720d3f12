/*
 * A job that scales OwnerTrans from From to To over Duration seconds, with Curve shaping the
 * progress, updating every frame and ending exactly at To.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NFrame/Flow/Job_Zoom")]
public class NSJob_Zoom : NSJob
{
    public Vector3 From;
    public Vector3 To;
    public AnimationCurve Curve;

    public override void Begin(EventForJob _event)
    {
        if (OwnerTrans == null)
        {
            mOnEnd = _event;
            OnEnd();
            return;
        }

        // From is raised to at least 0.01 on each axis before it is applied, so a zero start scale
        // becomes (0.01,0.01,0.01).
        From = Vector3.Max(new Vector3(0.01f, 0.01f, 0.01f), From);
        OwnerTrans.localScale = From;

        if (OwnerTrans != null)
        {
            base.Begin(_event);
        }
        else
        {
            End();
        }
    }

    public override IEnumerator JobRuner()
    {
        Vector3 _dist = To - From;

        float _initTime = Time.time;

        float _x = (Time.time - _initTime) / Duration;
        float _y = 0; 

        while (Time.time - _initTime < Duration)
        {
            _x = (Time.time - _initTime) / Duration;
            _y = Curve.Evaluate(_x);

            OwnerTrans.localScale = From + _dist * _y; 
            
            // Yielding 0 resumes on the next frame.
            yield return 0;
        }

        OwnerTrans.localScale = To;

        yield return 1;
    }     
}
