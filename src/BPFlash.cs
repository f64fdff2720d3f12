/*
 * Draws a jagged lightning line in local space from the origin to LocalDestney. FlashBuilder walks
 * MiniStep-long steps whose heading wobbles randomly around the direct line, adding each point to
 * the LineRenderer. State is fsPathing while the path is built and fsStandy once it is done. Each
 * rebuild uses new random values, so the same endpoints give a different shape every time.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(LineRenderer))]
public class BPFlash : BLLine {

    public enum BPFlashState
    {
        fsNone,
        fsPathing,
        fsStandy,
    }

	public Transform	Target;
	public Vector3		Denst = Vector3.zero;
	public float		MiniStep = 0.2f;
    public int          StepFlash = 2;
    public float        DirectionFactor = 2f;
    public float        Angle = 45f;
    public float        Refinding = 2f;

    public BPFlashState State;

    protected LineRenderer mLine;

    private float mLast = 0f;
    private Vector3 mLastDIST;
    List<Vector3> mPoints = new List<Vector3>();
    float uv = 0f;

    protected override void Awake()
    {
        base.Awake();
        mLine = GetComponent<LineRenderer>();
    }

    public override void Show()
    {
        base.Show();
    }
    public override void Close()
    {
        base.Close();
    }
    protected override void Rebuild() 
	{
        FlashBuilder();
	}

	/// <summary>
	/// Copies Target's position once. Later moves of Target do not change Denst here.
	/// </summary>
	void Start()
	{
		if (Target == null) 
		{ return; }
        Denst = Target.position;
	}

    void Clear()
    {
        mPoints.Clear();
        uv =0f;
        // A random texture offset on each rebuild keeps repeated flashes from looking alike.
        mLine.material.mainTextureOffset = new Vector2(Random.Range(0f, 1f), 0f);
    }

    void FlashBuilder()
    {
		State = BPFlashState.fsPathing;
        Clear();

        Vector3 _last = Vector3.zero,_now = Vector3.zero;
        _now = _last;
        AddPoint(_now);
        float _dist = Vector3.Distance(_now, LocalDestney);
        // Caps the steps at twice the straight-line step count so a wandering path still ends. For
        // example, distance 1 with MiniStep 0.25 allows 8 added points.
        int _count = 2 * (int)(_dist / MiniStep);
        int _c = 0;
        float _lenth = 0f;
        while (_dist > MiniStep && _c < _count)
        {
            _last = _now;
            _now = GetNext(_now, LocalDestney);
            _lenth += Vector3.Distance(_last, _now);
            _dist = Vector3.Distance(_now, LocalDestney);

            // Points within MiniStep of the end are skipped, and only added points count toward
            // the cap. The exact end point is appended after the loop.
            if (_dist > MiniStep)
            {
                AddPoint(_now);
                _c++;
            }
			_dist = Vector3.Distance(_now, LocalDestney);
        }
		AddPoint (LocalDestney);
		State = BPFlashState.fsStandy;
    }
	void AddPoint(Vector3 _pos)
	{
		mPoints.Add (_pos);
		// Scale uses uv before it grows by 0.1, so the first point gets 0. The value reaches the
		// cap of 1 after about ten points.
		mLine.material.mainTextureScale = new Vector2(uv,1f);
		mLine.SetVertexCount (mPoints.Count);
		mLine.SetPositions (mPoints.ToArray ());
		uv+=0.1f;
		if (uv > 1f) {
			uv = 1f;
		}
	}
    /// <summary>
    /// d is the smaller of the distances from _now to transform.position and to _dest. The wobble
    /// angle is Angle*d/(d+1), and the straight-direction weight is DirectionFactor*d/(d+1). For
    /// example, with Angle 45, DirectionFactor 1 and d 1, the random heading is within 22.5 degrees
    /// and is blended half and half with the direct one.
    /// </summary>
    Vector3 GetNext(Vector3 _now, Vector3 _dest)
    {
        // Writes the clamp back into the field, so the default of 2 becomes 1 on the first call.
        DirectionFactor = DirectionFactor > 1f ? 1f : DirectionFactor;
        float _dist = Vector3.Distance(_now, transform.position);
        float _dist2 = Vector3.Distance(_dest, _now);
        float _newdist = _dist > _dist2 ? _dist2 : _dist; 
        float _angle = Angle * _newdist / (_newdist + 1f);
        Vector3 _destney = (_dest - _now).normalized;
        Vector3 _destney2 = Quaternion.AngleAxis(Random.Range(-1f * _angle, _angle), Vector3.forward) * _destney;
        float _refinding = DirectionFactor * _newdist / (_newdist + 1f);
        Vector3 _need = (_destney * _refinding + (1f - _refinding) * _destney2).normalized;
		Vector3 _next = _now + _need * MiniStep;
        return _next;
    }

}
