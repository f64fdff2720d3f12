/*
 * Moves a spawned attack object at a constant speed in local space, either along a point path or
 * through a list of transforms, and destroys it when the route ends. Both entry points first make
 * sure a BCAttacky is attached and set up for the owner.
 */
using System.Collections.Generic;
using DG.Tweening;

using UnityEngine;

public class BGorgeCombatCell : MonoBehaviour {
	protected BCAttacky ATT;
	public GameObject Mod_EffOnDead;
	public GameObject Mod_EffOnHit;
	public BGorgeCombat Owner;
	public bool OnceHit;
	protected List<Transform> ObjList;
	protected int NowIndex;
	protected float Speed;

	public void DoCombatTrans(BUUnit _owner, Vector3[] _points, float _speed) {
		ATT = GetComponent<BCAttacky>();
		if (ATT == null) {
			ATT = gameObject.AddComponent<BCAttacky>();
		}
		ATT.Init(_owner);
		transform.DOLocalPath(_points, _speed).SetEase(Ease.Linear).SetSpeedBased()
			.OnComplete(OnComplete);
	}
	public void DoCombatTrans(BUUnit _owner, List<Transform> _objs, float _speed) {
		ObjList = _objs;
		Speed = _speed;
		ATT = GetComponent<BCAttacky>();
		if (ATT == null) {
			ATT = gameObject.AddComponent<BCAttacky>();
		}
		ATT.Init(_owner);
		TransNext();
	}
	private void TransNext() {
		// The pre-increment sends the first hop to ObjList[1], so entry 0 is skipped. With fewer
		// than two entries the cell is destroyed at once.
		if (++NowIndex >= ObjList.Count) {
			OnComplete();
		} else {
			transform.DOLocalMove(ObjList[NowIndex].localPosition, Speed).SetEase(Ease.Linear).SetSpeedBased()
				.OnComplete(OnOneComplte);
		}
	}
	private void OnOneComplte() {
		TransNext();
	}
	private void OnComplete() {
		Destroy(gameObject);
	}
}
