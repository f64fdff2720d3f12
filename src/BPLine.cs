/*
 * Renders a straight beam as one quad mesh that rises along local up from the object's origin.
 * Opener grows the width from 0 to Width after OpenDelay, and Closer shrinks it back to 0. LineTo
 * sets the length. Refresh rebuilds the single owned mesh whenever width or length changed. When
 * closing ends, up to 30 copies of MOD_CloseEFF can be spawned along the beam.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(MeshRenderer))]
public class BPLine : MonoBehaviour {

	/// <summary>
	/// Applied to the renderer's sortingOrder only once, in Awake.
	/// </summary>
	public int				OrderLayer;
	public float			Distance = 2f;
	public float			Width = 1f;
	public float			OpenDelay;
	public float			OpenSpeed = 1f;
	public float			CloseDelay;
	public float			CloseSpeed = 1f;
	/// <summary>
	/// Size of one texture tile. Width and length are divided by it plus 0.001. For example, width
	/// 2 with cell 1 spans u from about -0.5 to 1.5, centred on 0.5.
	/// </summary>
	public Vector2			UVCell = new Vector2(1f,1f);
	/// <summary>
	/// Spacing between close effects. It must be above 0.1 for any to spawn.
	/// </summary>
	public float			EFFRefence = 1f;
	public float			EFFOffset = 0.2f;
	public EFF				MOD_CloseEFF;

	protected MeshFilter mMeshFilter;
	protected MeshRenderer mRender;
	protected float mNowWidth;
	protected float mNowLenth;
	/// <summary>
	/// Width and length of the last built mesh, compared in Refresh to skip rebuilds that would
	/// change nothing.
	/// </summary>
	protected float mY  =0f;
	protected float mX = 0f;
	private Mesh mLine;
	
 	void Awake()
	{
		mMeshFilter = GetComponent<MeshFilter>();
		if (mMeshFilter == null)
		{
			mMeshFilter = gameObject.AddComponent<MeshFilter>();
		}
		mRender = GetComponent<MeshRenderer>();
		if (mRender == null)
		{
			mRender = gameObject.AddComponent<MeshRenderer>();
		}
		mRender.sortingOrder = OrderLayer;
	}
	void Refresh()
	{
		float _x = mNowWidth;
		float _y = mNowLenth;
		// Skips rebuilding when nothing changed; a rebuild refills the one Mesh this line owns.
		if (mY == _y
			&& mX == _x)
		{ return; }

		mY = _y;
		mX = _x;
		// Bottom edge sits at the origin and the top edge at length mY, both centred on x.
		Vector3[] _pos = new Vector3[4]
		{
			new Vector3(-0.5f * mX, 0f,0f),
			new Vector3(0.5f * mX, 0f, 0f),
			new Vector3(-0.5f * mX, mY, 0f),
			new Vector3(0.5f * mX, mY, 0f)
		};

		float _w = mX / (UVCell.x + 0.001f);
		Vector3[] _uv = new Vector3[4]
		{
            new Vector3(0.5f - 0.5f*_w, 0f, 0f),
            new Vector3(0.5f + 0.5f * _w, 0f, 0f),
			new Vector3(0.5f - 0.5f*_w, mY / (UVCell.y+ 0.001f), 0f),
            new Vector3(0.5f + 0.5f * _w, mY / (UVCell.y + 0.001f), 0f)
		};
		// Both triangles wind clockwise when viewed from -Z, which Unity treats as front-facing.
		int[] _tris = new int[6] { 0, 2, 1, 1, 2, 3 };
		if (mLine == null) { mLine = new Mesh(); }
		Mesh _line = mLine;
		_line.Clear();
		_line.SetVertices(new List<Vector3>(_pos));
		_line.SetUVs(0, new List<Vector3>(_uv));

		_line.SetIndices(_tris, MeshTopology.Triangles,0);
		mMeshFilter.mesh = _line;
	}
	private void OnDestroy()
	{
		// The mesh was created by this component, so it is destroyed here along with it.
		if (mLine != null) { Destroy(mLine); }
	}
	void Start()
	{
		Open();
		// Set after Open but before the first Refresh, because Opener yields on its delay first.
		mNowLenth = Distance;
	}
	public void LineTo(float _dist)
	{
		// Rebuilds at once using the current width.
		mNowLenth = _dist;
		Refresh();
	}
	public void LineTo(Vector3 _Dest)
	{
		// Aims local up at the target in the XY plane and ignores z when measuring the length.
		transform.up = ((Vector2)_Dest - (Vector2)transform.position).normalized;
		mNowLenth = Vector2.Distance(_Dest,transform.position);
		LineTo(mNowLenth);
	}
	public void Open()
	{
		StartCoroutine(Opener());
	}
	IEnumerator Opener()
	{
		yield return new WaitForSeconds(OpenDelay);
		float _last = Time.time;
		// Width restarts at zero on each Open, whatever its current value.
		mNowWidth = 0f;
		while (mNowWidth < Width)
		{
			mNowWidth += OpenSpeed * (Time.time - _last);
			if (mNowWidth > Width) { mNowWidth = Width;}
			Refresh();
			yield return 0;
		}
		yield return 1;
	}
	public void Close()
	{
		// Coroutines cannot start on an inactive object, so Close does nothing then, and no close
		// effects appear.
		if (gameObject.activeInHierarchy)
		{ StartCoroutine(Closer()); }
	}
	IEnumerator Closer()
	{
		yield return new WaitForSeconds(CloseDelay);
		float _last = Time.time;
		while (mNowWidth > 0f)
		{
			mNowWidth -= CloseSpeed * (Time.time - _last);
			if (mNowWidth < 0f) { mNowWidth = 0f; }
			Refresh();
			yield return 0;
		}

		if (MOD_CloseEFF != null
			&& EFFRefence > 0.1f)
		{
			// One effect per EFFRefence of current length, capped at 30. For example, length 5
			// with spacing 1 and offset 0.2 places 5 effects at 0.2, 1.2, 2.2, 3.2 and 4.2 along
			// up.
			int _C = (int)(mNowLenth / EFFRefence);
			if (_C > 30) { _C = 30; }
			if (_C <= 30)
			{
				for (int i = 0; i < _C; i++)
				{
					Vector3 _offset = (EFFOffset + i * EFFRefence) * transform.up;
					EFF.EFFPlay(transform, _offset, false,MOD_CloseEFF);
				}
				
			}
		}
		yield return 1;
	}
}
