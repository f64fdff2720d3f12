/*
 * Keeps a gorge effect aimed at Target. Awake collects the path, painters and CombatTR from the
 * children. Each physics step refreshes the path, then passes its points to every painter and to
 * CombatTR. Open and Close show or hide the painter objects.
 */
using DG.Tweening;

using UnityEngine;

public class BGorge : BCombater {
	public Transform Target;
	protected BGorgePath Path;
	protected BGorgePainter[] Painters;
	public BGorgeCombat_TR CombatTR;
	public Vector3[] PathPoints;
	private float _lastrepaint;
	public float ForceRepaint = 0.3f;

	private void Awake() {
		Path = GetComponentInChildren<BGorgePath>();
		Painters = GetComponentsInChildren<BGorgePainter>();
		CombatTR = GetComponentInChildren<BGorgeCombat_TR>();
	}
	private void FixedUpdate() {
		if (Path == null || Painters == null) {
			return;
		}
		// _lastrepaint is stamped after each repaint, so ForceRepaint counts from the last
		// repaint.
		if (Path.Refresh(Target.position) || Time.time - _lastrepaint > ForceRepaint) {
			foreach (var one in Painters) {
				one.Refresh(Path.Vectors);
			}
			CombatTR.Refresh(Path.Vectors);
			_lastrepaint = Time.time;
		}
	}
	public override void Open() {
		base.Open();
		enabled = true;
		foreach (var one in Painters) {
			one.gameObject.SetActive(true);
		}
	}
	public override void Close() {
		base.Close();
		foreach (var one in Painters) {
			one.gameObject.SetActive(false);
		}
	}
}
