/*
 * Flies a homing mover in the XY plane through states. The first Update launches it along
 * transform.up at FireSpeed (tsFire), speeding up toward Speed; FireLife seconds after Reset it
 * enters tsMoter, where TurnMoter steers toward the destination with a sine wobble and SpeedMoter
 * chases a target speed. Within SmartDistance it enters tsFinnal, flies straight on and calls End
 * after FinnalForEnd seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public enum BPTrackeState
{
    tsNone = 0,
    tsLoad,
    tsFire,
    tsMoter,
    tsFinnal,
}

public class BPTracker : MonoBehaviour
{
    public float Speed = 1.0f;
    public float TurnSpeed = 360;
    public float SmatAngle = 10;
    public float SmartDistance = 1f;
 
    public float MoterFrequency = 2f;
    public float MoterRange = 1f;
    public float MoterEconm = 1;
    public float ACC = 16;

    public float DelayForLoad = 0.1F;
    public float FireLife = 0.5f;
    public float FireSpeed = 4f;
    public float FireAcc = 10f;
    public float FinnalForEnd = 2f;
    public Vector3 NowDenst;
    public Vector3 DefautDenst;

    protected Vector3 mNowDir = Vector3.zero;
    protected bool mProtection = false;

        
    protected float mNowSpeed;
    protected float mInitTime;
    protected float mLastDistance;

    public NSAction EndAction;

    public BPTrackeState State;

    public GameObject Mod_End;
    
    private void ChangeState(BPTrackeState _state)
    {
        if (State == BPTrackeState.tsNone)
        { 
            
        }
    }
    public Vector3 Denst
    {
        get
        {
            if (HasDesnst)
            {
                return NowDenst;
            }
            return DefautDenst;
        }
    }
    public float Life
    {
        get
        {
            return Time.time - mInitTime; 
        }
    }
    public bool HasDesnst
    {
        get
        {
            // Reset stores float.MaxValue in every component, whose magnitude overflows to
            // infinity, so any point 9999 or more from the origin means no destination; before the
            // first Reset NowDenst is zero, a destination at the origin.
            return (NowDenst.magnitude < 9999);
        }
    }

    public Vector3 NagivateDir
    {
        get
        {
            if (HasDesnst)
            {
                return (NowDenst - transform.position).normalized;
            }
            // Without a destination, DefautDenst is read as a direction here but as a point by
            // Denst and Distance.
            return DefautDenst.normalized;
        }
    }
    public float DDA
    {
        get
        {
            return Vector3.Angle(NagivateDir, mNowDir);
        }
    }
    public float DDD
    {
        get
        {
            // Change in distance caused by the last frame's move; positive means moving away.
            return (Distance - mLastDistance);
        }
    }

    public bool IsOnLeft
    {
        get
        {
            // True when the heading is clockwise of NagivateDir, so a positive rotation about Z
            // turns it back toward it.
            return (Vector3.Cross(NagivateDir, mNowDir).z < 0); 
        }
    }
    public float NA
    {
        get
        {
            if (FireLife <= 0)
            {
                // Reading NA also raises a FireLife of zero or less to 0.1.
                FireLife = 0.1f;
            }
            return Random.Range(0.9f, 1.1f) * FireAcc;
        }
    }
    public float Distance
    {
        get
        {
            return Vector3.Distance(Denst, transform.position);
        }
    }
    public BPTracker Reset()
    {
        State = BPTrackeState.tsNone;
        mNowDir = Vector3.zero;
        mNowSpeed = FireSpeed;
      
        NowDenst = Vector3.one * float.MaxValue;
        mInitTime = Time.time;

        

        // Random phase for the wobble sine, so trackers reset together do not sway in step.
        _lifeOffset = Random.Range(-2f, 2f);
        return this;
    }
    private IEnumerator LoadingRunner()
    {
        mNowSpeed = 2f;
        State = BPTrackeState.tsLoad;
        // transform.up is unit length, so launch speed is |FireSpeed|; a negative FireSpeed
        // launches backwards, and below 0.09 it starts at rest.
        Vector3 _Speed = (transform.up * FireSpeed);
        if (_Speed.magnitude < 0.09f)
        {
            mNowDir = transform.up;
            mNowSpeed = 0;
        }else              
        {
            mNowDir = _Speed.normalized;
            
             mNowSpeed = _Speed.magnitude;
        }
        // Set before the first yield, so the state is tsFire as soon as StartCoroutine returns,
        // before RePostion in the same Update.
        State = BPTrackeState.tsFire;
        yield return 1;
    }
   
    private void CheckState()
    {
        if ( State == BPTrackeState.tsNone) {
            StartCoroutine(LoadingRunner());
        } else  if (State == BPTrackeState.tsFire) {
            if (Life >= FireLife) {
                State = BPTrackeState.tsMoter;
            }
        } else  if (State == BPTrackeState.tsMoter) {
            

            if (HasDesnst) {
                // In tsFinnal, TurnMoter and SpeedMoter no longer change heading or speed, and End
                // is scheduled only once.
                if (Distance < SmartDistance) {
                    State = BPTrackeState.tsFinnal;
                    Invoke("End", FinnalForEnd);
                }
            }else if(!mProtection){

                if (Distance < SmartDistance) {
                    State = BPTrackeState.tsFinnal;
                    Invoke("End", FinnalForEnd);
                }
            }
        }
    }
    public void End()
    {
        if (Mod_End != null) {
            GameObject _end = Instantiate(Mod_End) as GameObject;
            _end.transform.position = transform.position;
            _end.transform.rotation = transform.rotation;
        }
        if (EndAction != null)
        {
            EndAction.Action();
        }
    }
    float _lifeOffset;
    private void SpeedMoter(float _pass)
    {
        
        if (State == BPTrackeState.tsFire) {
            if (mNowSpeed < Speed)
            {
                mNowSpeed += NA * 2 * _pass;
            }
        }else      if (State == BPTrackeState.tsMoter) {


            
            // A distance that grew picks 0.8 × Speed; one that shrank or held picks 7 × Speed.
            if (DDD > 0)
            {
                _TargetSpeed = Speed * 0.8f;
               
            }
            else
            {
                _TargetSpeed = Speed * 7f;

            }

            // Unclamped push of ACC times a random 0.5 to 2, so speed oscillates around the
            // target; with ACC 16 and a 0.02 s frame each step moves it by 0.16 to 0.64.
            float _A = ACC * Random.Range(0.5f, 2f) * ((_TargetSpeed > mNowSpeed) ? 1 : -1);
          
            mNowSpeed += _A * _pass;
          
        }
    }
    float _DistanceOfFulk;
    float _TargetSpeed;
    private void TurnMoter(float _pass)
    {
        
        if (State == BPTrackeState.tsMoter)
        {
            float _per = 0f;
            float _per1 = 0f;
            float _per2 = 0f;
            // Heading over 100 degrees off: slow turn, and the current distance becomes the
            // reference for the blend below.
            if (DDA > 100)
            {
                _per = TurnSpeed * Random.Range(0.8f, 1.3f) * _pass;
                _DistanceOfFulk = Distance;
            }
            else if (DDA > 80)
            {
                _per = TurnSpeed * Random.Range(0.8f, 3.3f) * _pass;

            }
            else
            {
                
                if (_DistanceOfFulk <= 0) {
                    _DistanceOfFulk = Distance;
                }
                _per1 = TurnSpeed * Random.Range(5.4f, 8.8f) * _pass;
                // Capping at DDA keeps the homing part from overshooting the wanted heading.
                if (_per1 > DDA)
                {
                    _per1 = DDA;
                }
                _per2 = MoterRange * Mathf.Sin(MoterFrequency * (Life + _lifeOffset)) * 10 * _pass;


                // DDA 30 at half the reference distance gives weights 0.5 and 0.25, so _per =
                // 0.125 × _per1 + 0.375 × _per2; a weight above 1 flips the wobble term's sign.
                float _20 = DDA / 60;
                
                float _21 = Mathf.Pow(Distance / (_DistanceOfFulk + 0.001f), 2);
                _per = _per1 * _21 * _20  + _per2 * (1 - _20) * (1 - _21);
                               
            }
            if (!IsOnLeft)
            {
                _per *= -1;
            }
            Quaternion _per0 = Quaternion.AngleAxis(_per, Vector3.forward);

            mNowDir = (_per0 * mNowDir);

        }
    }
    void Update()
    {
        // Steering and speed read DDD from the previous move, CheckState may launch before moving,
        // and mLastDistance is stored just before the move.
        TurnMoter(Time.deltaTime);
        SpeedMoter(Time.deltaTime);
        CheckState();
        mLastDistance = Distance;
        RePostion(Time.deltaTime);
    }
    private void RePostion(float _d)
    {
         transform.position += mNowDir * mNowSpeed * _d;
      
    }
    public BPTracker SetSpeed(float _speed)
    {
        Speed = _speed;
        return this;
    }
    public BPTracker SetProtected(bool _p)
    {
        mProtection = _p;
        return this;
    }
    public BPTracker SetTurnSpeed(float _tspeed)
    {
        TurnSpeed = _tspeed;
        return this;
    }
    public BPTracker SetDefaultDenst(Vector3 _denst)
    {
        DefautDenst = _denst;
        return this;
    }
    public BPTracker SetDenst(Vector3 _denst)
    {
       
       // A point 9999 or more from the origin counts as no destination.
       NowDenst = _denst;
        return this;
    }
    public BPTracker SetSmartAngle(float _a)
    {
        SmatAngle = _a;
        return this;
    }
    public BPTracker SetSmartDistance(float _d)
    {
        SmartDistance = _d;
        return this;
    }
    public BPTracker SetMoter(float _frequency, float _range, float _econm)
    {
        MoterFrequency = _frequency;
        MoterRange = _range;
        MoterEconm = _econm;
        return this;
    }
    public BPTracker SetFire(float _life, float _speed)
    {
        FireLife = _life;
        FireSpeed = _speed;
        return this;
    }
    protected void RequestTargetDetect(Transform _target)
    {
        // Copies the target's position once; later target movement needs another call.
        if (_target != null)
        {
            SetDenst( _target.position);
        }
    }
    public static BPTracker AddTracker(Transform _owner)
    {
        BPTracker _tracker = _owner.GetComponent<BPTracker>();
        if (_tracker == null)
        {
            _tracker = _owner.gameObject.AddComponent< BPTracker>();
        }
        return _tracker;
    }
    public static BPTracker AddTracker(Transform _owner, Vector3 _des, float _speed, float _turnspeed)
    {
        BPTracker _tracker = _owner.GetComponent<BPTracker>();
        if (_tracker == null)
        {
            _tracker = _owner.gameObject.AddComponent<BPTracker>();

        }
        // Does not call Reset, so start time and destination keep their previous values.
        _tracker.DefautDenst = _des;
        _tracker.Speed = _speed;
        _tracker.TurnSpeed = _turnspeed;
        return _tracker;
    }
    private void OnDrawGizmos()
    {
        if (HasDesnst == true)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(this.transform.position, NowDenst);

        }
    }
}
