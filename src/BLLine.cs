 /*
  * Holds a line's direction and length from this object's position and turns transform.up along
  * Direction every frame. Update calls the Rebuild hook whenever Width or Length differs from
  * mNowWidth or mNowLenth.
  */
 using UnityEngine;

using DG.Tweening;


[RequireComponent(typeof(MeshRenderer))]
public class BLLine : MonoBehaviour {
	public Vector2 Direction;
	public float Length = 1f;
	public float Width = 1f;
	public Vector2 UVCell = new Vector2(1, 1);
	protected float mDistance;
	protected MeshRenderer mRender;
	protected float mNowWidth;
	protected float mNowLenth;

	public Vector3 Desntney {
		get {
			return transform.position + transform.up * Length;
		}
		set {
			Direction = ((Vector2)value - (Vector2)transform.position).normalized;
			Length = Vector2.Distance(value, transform.position);
			transform.up = Direction.normalized;
		}
	}

	public Vector3 LocalDestney {
		get {
			return transform.up * Length;
		}
	}
	protected virtual void Awake() {
		mRender = GetComponent<MeshRenderer>();
	}
	protected virtual void Rebuild() {
	}
	protected virtual void Update() {
		if (mNowWidth != Width || mNowLenth != Length) {
			Rebuild();
		}
		transform.up = Direction.normalized;
	}
	/// <summary>
	/// Only stores Direction and Length, in XY; the rotation follows on the next Update. From (0,0)
	/// to (3,4) this gives Direction (0.6,0.8) and Length 5.
	/// </summary>
	public void LineTo(Vector2 _denst) {
		Direction = (_denst - (Vector2)transform.position).normalized;
		Length = Vector2.Distance(_denst, transform.position);
	}
	public virtual void Show() {
		enabled = true;
	}
	public virtual void Close() {
		enabled = false;
	}
}
