/*
 * Tells whether this strip's world y lies farther than the bound plus halfHeight from zero.
 */
using UnityEngine;

public class EnviourmentRect : MonoBehaviour {
	public float halfHeight;
	public bool IsOutScreen( float _hsh ){
		return (Mathf.Abs(transform.position.y) > ( _hsh + halfHeight ));
	}
	
}
