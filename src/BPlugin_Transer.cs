using UnityEngine;

/// <summary>
/// Curve Transer
/// a kind of transer using AnimationCurve to control move speed
/// </summary>
public class BTCurveTranser : BTTranser
{
    /// <summary>
    /// Sampled over 0..1 of elapsed time; its value multiplies Speed.
    /// </summary>
    public AnimationCurve Curve;

    public float MaxTime = 2f;
    protected override void HandleSpeed()
    {
        // Fraction of MaxTime elapsed since Reset, clamped to 1 so the curve holds its last value
        // afterwards.
        float tmpper = (Time.time - _initTime) / MaxTime;
        if (tmpper > 1)
        {
            tmpper = 1;
        }

        nowSpeed = Speed*Curve.Evaluate(tmpper);
    }


}

/// <summary>
/// Tracker
/// a kind of transer ,always tracking someping
/// </summary>
public class BTTracker : BTCurveTranser
{
    public Transform Target;
    /// <summary>
    /// Seconds between target position refreshes.
    /// </summary>
    public float ReTrack;
    private float _lastTrack;

    /// <summary>
    /// Points the tracker at the target at spawn so it does not start by turning.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if (Target != null)
            transform.up = (Target.position - transform.position).normalized;
    }

    protected void Track()
    {
        if (Target== null)
        {
            return;
        }
        if (Time.time - _lastTrack > ReTrack)
        {
            Destney = Target.position;
            // Advances by a fixed step rather than to now, so after a long gap several frames in a
            // row refresh until the schedule catches up.
            _lastTrack += ReTrack;
        }
    }


    protected override void Update()
    {
        // Refreshes the destination before the base movement uses it this frame.
        Track();
        base.Update();
    }

    protected void RequestSetTarget(Transform _o)
    {
        Target = _o;
    }

}


/// <summary>
/// basic transer
/// a component transform from point to point
/// when go to point,it called a event
///when some condition unsuit,it done event
///using for move an object,bullet for example
/// </summary>
public class BTTranser : MonoBehaviour
{
    public enum TraserStep
    {
        tsDrive,
        tsTerminal,
        tsEnd
    }
    /// <summary>
    /// the destnation finish move
    /// </summary>
    public Vector3 Destney = Vector3.one * float.MaxValue;
    /// <summary>
    /// the move speed of object
    /// </summary>
    public float Speed = 1;
    public float TurnSpeed = 180;
    public bool MoveWhenTrun = true;
    /// <summary>
    /// the accuract when turning ,if the destnation chang to suitable ,the tarn can stop rotation
    /// </summary>
    public float Accuracy = 5f;
    public TraserStep Step;
    /// <summary>
    /// when the target too closer ,tranfser failed.
    ///  
    /// </summary>
    public float TerminalDist = 1f;
    public float ArriveDist = 0.2f;
    protected float _initTime;
    public UnityEngine.Events.UnityAction mOnEnd;
    protected float nowSpeed;

    protected virtual void Start()
    {
        Reset();
    }

    public void Reset()
    {
        _initTime = Time.time;
        nowSpeed = Speed;
        Step = TraserStep.tsDrive;
    }
 
    protected virtual void Update()
    {
        Vector3 tmpdir = transform.up;
        // Flattens the destination onto the object's own z plane so the move stays 2D.
        Destney.z = transform.position.z;

        // Only a real destination, under 80% of float.MaxValue in length, drives movement.
        if (Destney.magnitude < float.MaxValue*0.8f)
        {
            tmpdir = (Destney - transform.position).normalized;
        }
        else
        {
            return;
        }
        //failed move terminal
        float tmpdist = Vector3.Distance(Destney, transform.position);
        // Checked before ArriveDist, so when TerminalDist exceeds ArriveDist the arrival branch
        // here never fires.
        if (tmpdist < TerminalDist)
        {
            Step = TraserStep.tsTerminal;
            // Destruction is delayed 0.1s; the object keeps moving straight along its facing until
            // then.
            Invoke("OnFailed",0.1f);
        }
        else if (tmpdist <= ArriveDist)
        {
            OnArrived();
        }

        if (Step != TraserStep.tsTerminal)
        {
            if (HandleTurn(tmpdir) && !MoveWhenTrun)
                return;
        }
        else
        {
            tmpdir = transform.up;
        }
        HandleSpeed();
        Vector3 tmppos = transform.position + tmpdir * Time.deltaTime * nowSpeed;
        // If the next position lies past the destination (angle over 90 degrees), the move counts
        // as arrived, so fast objects cannot overshoot and circle.
        Vector3 firedir = (Destney - tmppos).normalized;
        if (Vector3.Angle(tmpdir, firedir) > 90)
        {
            OnArrived();
        }
        transform.position = tmppos;
    }

    protected virtual void OnArrived()
    {
        // Disabling stops further Update calls, so mOnEnd runs at most once per Reset.
        Step = TraserStep.tsEnd;
        enabled = false;
        if (mOnEnd != null)
        {
            mOnEnd();
        }
    }

    protected virtual void OnFailed()
    {
        GameObject.Destroy(gameObject);
    }

    protected virtual bool HandleTurn(Vector3 _dir)
    {
        float angle = Vector3.Angle(transform.up, _dir);
        // Within 5 degrees it snaps to the direction; beyond it turns at TurnSpeed and returns
        // true.
        if (angle > 5f)
        {
            //check which side is closer
            Vector3 axis = Vector3.Cross(transform.up, _dir);
            // The sign of the cross product's z gives the shorter side to turn.
            if (axis.z > 0)
            {
                transform.Rotate(transform.forward, TurnSpeed * Time.deltaTime * 1);
            }
            else
            {
                transform.Rotate(transform.forward, TurnSpeed * Time.deltaTime * -1);
            }

            return true;
        }
        else
        {
            transform.up = _dir;
            return false;
        }
    }

    protected virtual void HandleSpeed()
    {
        nowSpeed = Speed;
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, TerminalDist);
    }
}
