/*
 * Shakes the object's position for ShakeDuration seconds at ShakeStrength, repeating forever from
 * Start.
 */
using UnityEngine;
using DG.Tweening;

public class BUIReadySkillShakeAnim : MonoBehaviour {

    public float ShakeDuration = 1f;
    public float ShakeStrength = 5;

	// Use this for initialization
	void Start () 
    {
        this.transform.DOShakePosition(this.ShakeDuration, this.ShakeStrength, 10, 90f, false, true).SetLoops(-1, LoopType.Yoyo);
	}
}
