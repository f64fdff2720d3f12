/*
 * Chooses a target with a trigger circle whose radius is ten times the AI's SmartAngle. The first
 * BUBody that enters sets the target to its owner and switches the collider off. Reading Target
 * switches the collider back on whenever the target is gone.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

[RequireComponent(typeof(CircleCollider2D))]
public class BAIDetactor : MonoBehaviour {
	
	protected Transform mTarget;
	protected List<Transform> Targets = new List<Transform>();
	public BAI Owner;

	protected CircleCollider2D mCollider;
	void Awake()
	{
		Owner = GetComponent<BAI>();
		mCollider = GetComponent<CircleCollider2D>();
		// Requires a BAI on the same object; AISmart 50 gives a radius of 20.
		mCollider.radius = Owner.SmartAngle * 10;
	}

	void OnTriggerEnter2D(Collider2D collision)
    {

        

        BUBody _ub = collision.GetComponent<BUBody>();
		if (_ub != null)
		{
			mTarget = _ub.Owner.transform;
			mCollider.enabled = false;
		}
	}

	public Transform Target
	{
		get
		{
			if (mTarget == null)
			{
				mCollider.enabled = true;
			}
			return mTarget;
		}
	}

}
