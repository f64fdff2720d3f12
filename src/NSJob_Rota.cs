using UnityEngine;
using System.Collections;

/// <summary>
/// Turns OwnerTrans by about Rota over Duration seconds.
/// </summary>
[AddComponentMenu("NFrame/Flow/Job_Rota")]
public class NSJob_Rota : NSJob
{
    public Vector3 Rota = Vector3.zero;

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
        // Stops a zero or negative Duration from dividing by zero; it also changes the stored
        // Duration.
        if (Duration <= 0)
        {
            Duration = 0.1f;
        }

        float _initTime = Time.time;

        float _pass = Time.time - _initTime;
        Vector3 _d = Rota / Duration;

        while (Time.time - _initTime < Duration)
        {
            float _now = Time.time - _initTime;

            // Each step turns by the time passed since the last step times the rate, so the turns add up
            // to about Rota.
            OwnerTrans.Rotate( (_now - _pass) * _d);
            _pass = _now;

            yield return new WaitForSeconds(0.03f);
        }

        yield return 1;
    }
}
