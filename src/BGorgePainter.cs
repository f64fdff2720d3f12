/*
 * Rebuilds a ribbon mesh around the path points on each call. Two jittered vertices per point form
 * a strip of quads, and the UVs run along the accumulated length. The new mesh goes to every child
 * MeshFilter, and the child colliders then re-read it. A stored UV set is reused between calls, so
 * the texture pattern changes only every Shaning seconds or when the point count changes.
 */
using System.Collections.Generic;
using System;

using UnityEngine;

public class BGorgePainter : BASub<BGorge> {
	public float PathWidth = 1f;
	public float UVHeight = 1f;
	protected MeshFilter[] Fiters;
	protected BGorgeCollider[] Colliders;
	protected Mesh mMesh;
	public float Shaning = 0.2f;
	public float Noise = 0.4f;
	public bool UseXAsix;
	private List<Vector2> mUVs = new List<Vector2>();
	private float _lastUV;

	protected override void Awake() {
		base.Awake();
		Fiters = GetComponentsInChildren<MeshFilter>();
		Colliders = GetComponentsInChildren<BGorgeCollider>();
		_lastUV = Time.time;
	}
	public void Refresh(List<Vector3> _points) {
		if (Fiters == null) {
			return;
		}
		if (_points.Count < 2) {
			return;
		}
		if (mMesh != null) {
			UnityEngine.Object.Destroy(mMesh);
		}
		mMesh = new Mesh();
		var _vertices = new List<Vector3>();
		var _normals = new List<Vector3>();
		var _vertexIndices = new List<int>();
		List<Vector2> mUV1 = new List<Vector2>();
		Vector3 pointUp, pointDown, pathDirection, usefullpath;
		bool refreshUV = false;
		// Each point adds two vertices, so the stored UVs can be reused only while their count is
		// twice the point count.
		if (mUVs.Count != _points.Count * 2) {
			mUVs.Clear();
			refreshUV = true;
		}
		float _disancdeNow = 0;
		float _uvY = 0;
		for (int i = 0; i < _points.Count; ++i) {
			if (i < _points.Count - 1) {
				pathDirection = _points[i + 1] - _points[i];
			} else {
				pathDirection = _points[i] - _points[i - 1];
			}
			// Crossing the segment direction with Vector3.back gives the perpendicular in the XY
			// plane. The last point reuses the previous segment's direction.
			usefullpath = Vector3.Cross(pathDirection, Vector3.back).normalized;
			pointUp = _points[i] + 0.5f * PathWidth * usefullpath * (1 + UnityEngine.Random.Range(0f, Noise));
			pointDown = _points[i] - 0.5f * PathWidth * usefullpath * (1 + UnityEngine.Random.Range(0f, Noise));
			if (i > 0) {
				_disancdeNow += Vector3.Distance(_points[i], _points[i - 1]);
			}
			_uvY = _disancdeNow / UVHeight;
			_vertices.Add(pointUp);
			_normals.Add(-Vector3.forward);
			_vertices.Add(pointDown);
			_normals.Add(-Vector3.forward);
			if (UseXAsix) {
				mUV1.Add(new Vector2(_uvY, UnityEngine.Random.Range(0f, Shaning)));
				mUV1.Add(new Vector2(_uvY, UnityEngine.Random.Range(1 - Shaning, 1f)));
			} else {
				mUV1.Add(new Vector2(UnityEngine.Random.Range(0f, Shaning), _uvY));
				mUV1.Add(new Vector2(UnityEngine.Random.Range(1 - Shaning, 1f), _uvY));
			}
			// Once Shaning seconds pass, only the first point appends a pair, because _lastUV is
			// reset right away. The stored list then no longer matches, so this call uses mUV1 and
			// the next call rebuilds mUVs.
			if (Time.time - _lastUV > Shaning || refreshUV) {
				if (UseXAsix) {
					mUVs.Add(new Vector2(_uvY, UnityEngine.Random.Range(0f, Shaning)));
					mUVs.Add(new Vector2(_uvY, UnityEngine.Random.Range(1 - Shaning, 1f)));
				} else {
					mUVs.Add(new Vector2(UnityEngine.Random.Range(0f, Shaning), _uvY));
					mUVs.Add(new Vector2(UnityEngine.Random.Range(1 - Shaning, 1f), _uvY));
				}
				_lastUV = Time.time;
			}
			if (i > 0) {
				// Two triangles join point i-1 to point i; for i = 1 the indices are 0,2,1 and
				// 1,2,3.
				_vertexIndices.Add((i - 1) * 2);
				_vertexIndices.Add(i * 2);
				_vertexIndices.Add((i - 1) * 2 + 1);
				_vertexIndices.Add((i - 1) * 2 + 1);
				_vertexIndices.Add(i * 2);
				_vertexIndices.Add(i * 2 + 1);
			}
		}
		mMesh.SetVertices(_vertices);
		mMesh.SetIndices(_vertexIndices.ToArray(), MeshTopology.Triangles, 0);
		try {
			if (_vertices.Count == mUVs.Count) {
				mMesh.SetUVs(0, mUVs);
			} else {
				mMesh.SetUVs(0, mUV1);
			}
		} catch {
			Debug.Log("UVUVUVUUV");
		}
		mMesh.SetNormals(_normals);
		foreach (var one in Fiters) {
			one.mesh = mMesh;
		}
		// The colliders run last because they read the mesh just assigned to their filters.
		foreach (var one in Colliders) {
			one.Refresh();
		}
	}
}
