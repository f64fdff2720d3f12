/*
 * Spins an object about the Z axis at AngleSpeed degrees per second in FixedUpdate; at the default
 * 15 it turns 90 degrees in 6 seconds. AddRotar reuses or adds the component and sets that speed.
 */
using UnityEngine;

public class BPRotar : MonoBehaviour {

    protected float mBeginTime;
    protected float mNowScale;
   public float AngleSpeed = 15f;
 
  private void FixedUpdate()
  {
      transform.Rotate(Vector3.forward, AngleSpeed * Time.fixedDeltaTime);
  }
    public BPRotar Reset()
    {
        mBeginTime = Time.time;
        return this;
    }
    public static BPRotar AddRotar(Transform _owner, float _angle)
    {
        BPRotar _scaler = _owner.GetComponent<BPRotar>();
        if (_scaler == null)
        {
            _scaler = _owner.gameObject.AddComponent<BPRotar>();

        }
        _scaler.AngleSpeed = _angle;
        return _scaler.Reset();
    }
}
