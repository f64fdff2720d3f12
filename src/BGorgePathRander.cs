/*
 * After Butime seconds, and then every second, stops any running tween and moves this object over
 * one second to a random XY point within RandSize of its start.
 */
using UnityEngine;
using DG.Tweening;
public class BGorgePathRander : MonoBehaviour {
	public float RandSize;
	private Vector3 _Origen = Vector3.zero;
	public float Butime = 3f;

	private void Start() {
		_Origen = transform.localPosition;
		InvokeRepeating("RandomOne", Butime, 1f);
	}
	private void RandomOne() {
		transform.DOKill();
		Vector3 _rand = Random.insideUnitSphere;
		_rand.z = 0f;
		_rand *= RandSize;
		transform.DOLocalMove(_Origen + _rand, 1f);
	}
}
