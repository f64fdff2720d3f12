/*
 * Tweens localRotation from the Euler angles From to To. It plays on enable or disable unless the
 * base field filter blocks it, and also on a RequestAnim call with a matching field.
 */
using UnityEngine;
using DG.Tweening;

public class BUIAnim_Rota : BUIAnimTranser
{
	protected override void Awake()
	{
		base.Awake();
	}

	protected override bool OnEnable()
	{
		if (!base.OnEnable())
		{
			return false;
		}

		DoTweenAnim();
		return true;
	}

	protected override bool OnDisable()
	{
		if (!base.OnDisable())
		{
			return false;
		}

		DoTweenAnim();
		return true;
	}

	void	DoTweenAnim()
	{
		Quaternion fromRotate = Quaternion.Euler(From);
		Quaternion toRotate = Quaternion.Euler(To);
		// The start pose is applied as a quaternion built from the From Euler angles.
		transform.localRotation = fromRotate;

		switch (MountType)
		{
			case EAnimMountType.eAM_Transform:
			{
				// The tween takes Euler angles. Under DOTween's default rotate mode it follows the
				// shortest path, so targets 360 degrees apart give no visible turn.
				Twer = transform.DOLocalRotate(To, Floater);
				break;
			}
		}

		SetTweenOption();
	}

	//---- 消息接口
	public void	RequestAnim(BAnimRequester _req)
	{
		if (AnimField == _req.Flag)
		{
			// Reports the total of delay and duration back to the requester, keeping the larger
			// value, for example 0.2 plus 0.5 gives 0.7.
			_req.Duration = Mathf.Max(_req.Duration, Floater + Delay);
			DoTweenAnim();
		}
	}

	protected override void Start()
	{
		base.Start();
	}
};
