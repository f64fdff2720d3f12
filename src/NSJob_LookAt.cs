/*
 * A job that turns OwnerTrans to face along directions swept from From to To over Duration
 * seconds, with Curve shaping the progress. Both directions are offsets from the owner's position,
 * which is re-read at each step, and the owner's current up vector is kept.
 */
using UnityEngine;
using System.Collections;

public class NSJob_LookAt : NSJob
{
    public Vector3 From = Vector3.forward;
    public Vector3 To;
    public AnimationCurve Curve;

    /// <summary>
    /// Without an owner the job is ended at once instead of being started, and its end callback
    /// is called.
    /// </summary>
    public override void Begin(EventForJob _event)
    {
        if (OwnerTrans != null)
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
        Vector3 _from = OwnerTrans.position + From;
        Vector3 _to = OwnerTrans.position + To;

        OwnerTrans.LookAt(_from, OwnerTrans.up);

        Vector3 _dist = To - From;

        float _initTime = Time.time;

        float _x = (Time.time - _initTime) / Duration;
        float _y = 0;
        Vector3 _dir = Vector3.one; 

        while (Time.time - _initTime < Duration)
        {
            _x = (Time.time - _initTime) / Duration;
            _y = Curve.Evaluate(_x);

            // Blends the two offsets and normalises the result. At a curve value of 0.5, with From
            // (0,0,1) and To (1,0,0), the direction is (0.5,0,0.5), which normalises to about
            // (0.71,0,0.71).
            _dir = From + _dist * _y;
            _dir.Normalize();

            OwnerTrans.LookAt(OwnerTrans.position + _dir, OwnerTrans.up);

            yield return new WaitForSeconds(0.03f);
        }

        OwnerTrans.LookAt(_to, OwnerTrans.up);

        yield return 1;
    }
}
