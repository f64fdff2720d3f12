/*
 * Every Duration seconds of physics time, spawns a BGorgeCombatCell under this object, gives it an
 * attack value and sends it hopping along the owner's CombatTR anchors at Speed units per second.
 */
using DG.Tweening;

using UnityEngine;

public class BGorgeCombat : BASub<BGorge> {
	public float CombatCell;
	public BGorgeCombatCell Mod_Cell;
	public BCombatMathOption CombatModel;
	private float _last;
	public float CombatFactor = 1f;
	public float Speed = 5f;
	public float Duration = 0.2f;

	private void FixedUpdate() {
		if (Time.time - _last < Duration) {
			return;
		}
		CreateOne(Owner.PathPoints);
		_last = Time.time;
	}
	private void CreateOne(Vector3[] _points) {
		if (Mod_Cell == null) {
			return;
		}
		var cell = Instantiate(Mod_Cell);
		cell.transform.parent = transform;
		cell.transform.localPosition = Vector3.zero;
		cell.transform.localRotation = Quaternion.identity;
		cell.gameObject.layer = Owner.gameObject.layer;
		GorgeATT(cell, 1);
		cell.DoCombatTrans(Owner.Owner, Owner.CombatTR.subs, Speed);
	}
	private void GorgeATT(BGorgeCombatCell _cell, int _count) {
		// Attack is BaseAtt plus the owning unit's ATT scaled by CombatFactor, so BaseAtt 10, ATT
		// 20 and factor 0.5 give 20.
		var att = (float)Owner.BaseAtt + Owner.Owner.ATT * CombatFactor;
		BCAttacky.AddAttacky(_cell.gameObject, Owner.Owner, att);
	}
}
