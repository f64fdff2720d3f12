/*
 * Moves an object in world space along Dir at Speed units per second each Update; Dir is not
 * normalized, so its length scales the speed. With a keyed curve and a positive CurveLife, speed
 * is Speed times the curve's value at CurvePercent, which reaches 1 after about CurveLife seconds.
 */
using UnityEngine;

public class BPTranser : MonoBehaviour {
    public Vector3 Dir = Vector3.up;
    public float Speed = 2;
 



    public AnimationCurve Curve;


    protected float mBeginTime;
    protected float mNowSpeed;
    public float CurveLife = 0f;

    void Start()
    {
        // Restarts the clock when the component first runs, after any Reset done by AddTranser.
        Reset();

    }
    public float Life
    {
        get
        {
            return Time.time - mBeginTime;
           
        }
    }
    public float CurvePercent
    {
        get
        {
            return Mathf.Min(1, Life / (CurveLife + 0.01f));
            
        }
    }

    public BPTranser Reset()
    {
        mBeginTime = Time.time;

        mNowSpeed = Speed;
        return this;
    }


    void Update()
    {
        
        if (Curve != null && Curve.length >= 1 && CurveLife > 0)
        {
            float _perlife = Curve.Evaluate(CurvePercent);

            mNowSpeed = Speed * _perlife;
        }
        transform.position += Dir * mNowSpeed * Time.deltaTime;

    }
    public BPTranser SetCurve(AnimationCurve _curve, float _life)
    {
        Curve = _curve;
        CurveLife = _life;
        return this;
    }
    public static BPTranser AddTranser(Transform _owner, Vector3 _dir, float _speed)
    {
        BPTranser _scaler = _owner.GetComponent<BPTranser>();
        if (_scaler == null)
        {
            _scaler = _owner.gameObject.AddComponent<BPTranser>();

        }
        _scaler.Speed = _speed;
        _scaler.Dir = _dir;
        return _scaler.Reset();
    }
}
