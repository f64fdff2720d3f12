/*
 * Declares the mount type enum, a request object that carries an animation field and a collected
 * duration, and a base component. Its OnEnable and OnDisable report whether subclasses should
 * animate for that event.
 */
using UnityEngine;

public enum EAnimMountType
{
	eAM_Transform = 0,
};

public class BAnimRequester
{
	public BAnimField	Flag;
	/// <summary>
	/// Each animation that receives the request raises this to its own delay plus duration, so it
	/// ends up holding the longest one.
	/// </summary>
	public float		Duration;

	public	BAnimRequester(BAnimField _Flag)
	{
		Flag = _Flag;
	}
}



public class BUIAnimSprite : MonoBehaviour
{
	[Header("")]
	public	EAnimMountType	MountType = EAnimMountType.eAM_Transform;
	public	BAnimField		AnimField;


	protected virtual void Awake()
	{
	}

	/// <summary>
	/// Returns false for afOnHide, so hide-only animations skip playing on enable.
	/// </summary>
	protected virtual bool OnEnable()
	{
		if (AnimField == BAnimField.afOnHide)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns false for afOnShow, so show-only animations skip playing on disable.
	/// </summary>
	protected virtual bool OnDisable()
	{
		if (AnimField == BAnimField.afOnShow)
		{
			return false;
		}
		return true;
	}

	protected virtual void Start()
	{
	}
};
