/*
 * Turns the strip mesh that a BGorgePainter puts on this object's MeshFilter into a closed
 * PolygonCollider2D outline, then attaches the owner's attack data through BCAttacky.
 */
using UnityEngine;

[RequireComponent(typeof(PolygonCollider2D))]
[RequireComponent(typeof(MeshFilter))]
public class BGorgeCollider : BASub<BGorge> {
	protected PolygonCollider2D Collider;
	protected MeshFilter Filter;
	protected BCAttacky ATT;

	protected override void Awake() {
		base.Awake();
		Filter = GetComponent<MeshFilter>();
		Collider = GetComponent<PolygonCollider2D>();
	}
	public void Refresh() {
		if (Filter == null || Filter.mesh == null || Filter.mesh.vertices == null) {
			return;
		}
		Vector3[] vertices = Filter.mesh.vertices;
		Vector2[] vectors = new Vector2[vertices.Length];
		// Even vertices fill the front half in order and odd vertices fill the back half in
		// reverse, so 6 vertices give the outline 0,2,4,5,3,1.
		for (int i = 0; i < vertices.Length / 2; i++) {
			vectors[i] = vertices[i * 2];
			vectors[vertices.Length - 1 - i] = vertices[i * 2 + 1];
		}
		Collider.points = vectors;
		Init(Owner.Owner);
	}
	public void Init(BUUnit _owner) {
		ATT = GetComponent<BCAttacky>();
		if (ATT == null) {
			ATT = gameObject.AddComponent<BCAttacky>();
		}
		ATT.Init(Owner.Owner);
	}
}
