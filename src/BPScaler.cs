/*
 * Drives uniform local scale: Reset records the start time and applies Scale, and FixedUpdate
 * reapplies it every step, overwriting other scale changes. With a keyed curve and a positive
 * CurveLife, the curve's value replaces Scale rather than multiplying it.
 */
using UnityEngine;

public class BPScaler : MonoBehaviour {
   
    protected float mBeginTime;
    protected float mNowScale;
    public AnimationCurve Curve;
    public float Scale = 1f;
    public float CurveLife = 0f;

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
            // The 0.01 avoids division by zero; with CurveLife 1, half a second in gives 0.5 /
            // 1.01, about 0.495, and it stays at 1 after the curve ends.
            return Mathf.Min(1, Life / (CurveLife + 0.01f));       
        }
    }
    private void FixedUpdate()
    {
        float _scale = Scale;
        if (Curve != null && Curve.length >= 1 && CurveLife > 0)
        {
            mNowScale =  Curve.Evaluate(CurvePercent);
        }
        transform.localScale = Vector3.one * mNowScale;
    }
    public BPScaler Reset()
    {
        mBeginTime = Time.time;
        mNowScale = Scale;
       
        if (Curve != null && Curve.length >= 1 && CurveLife > 0)
        {
            mNowScale = Curve.Evaluate(CurvePercent);
        }
        transform.localScale = Vector3.one * mNowScale;

        return this;
    }
    public BPScaler SetCurve(AnimationCurve _curve,float _life)
    {
        // Does not restart the clock; call Reset to play the curve from its start.
        Curve = _curve;
        CurveLife = _life;
        return this;    
    }
    public static BPScaler AddScaler(Transform _owner, float _scale)
    {
        BPScaler _scaler = _owner.GetComponent<BPScaler>();
        if (_scaler == null)
        {
            _scaler = _owner.gameObject.AddComponent<BPScaler>();
            
        }
        _scaler.Scale = _scale;
        return _scaler.Reset();
    }
}
