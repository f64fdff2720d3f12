/*
 * Spins the transform around RotateAxis at RotateRate degrees per second, in self or world space,
 * on every physics step.
 */
using UnityEngine;

public class BUIAnim_ContinuousRotate : MonoBehaviour
{
	public	Vector3 RotateAxis = Vector3.forward;
	public	float	RotateRate = 10f;
	public	Space	SpaceType = Space.Self;

	// Use this for initialization
	void OnEnable()
	{
	}
	
	public void	FixedUpdate()
	{
		if (gameObject.activeInHierarchy)
		{
			// Inside FixedUpdate, Time.deltaTime gives the fixed step. A rate of 10 with a 0.02 s
			// step turns -0.2 degrees per step.
			transform.Rotate(RotateAxis, -RotateRate * Time.deltaTime, SpaceType);
		}

    }
}
