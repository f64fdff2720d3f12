/*
 * Tweens localPosition from From to To. It plays on enable or disable unless the base field filter
 * blocks it, and also when a RequestAnim call carries a matching field.
 */
using UnityEngine;
using DG.Tweening;

public class BUIAnim_Pos : BUIAnimTranser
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

		// Runs only when the base allows playing on enable.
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
		// Snaps to From first, so every play starts from the same place.
		transform.localPosition = From;

		switch (MountType)
		{
			case EAnimMountType.eAM_Transform:
			{
				Twer = transform.DOLocalMove(To, Floater);
				break;
			}
		}

		SetTweenOption();
	}

	//---- 消息接口
	public void	RequestAnim(BAnimRequester _req)
	{
		// Calls for other fields are ignored. A matching call raises Duration to at least Floater
		// plus Delay, for example 0.5 becomes 0.7 when Floater is 0.3 and Delay is 0.4, and then
		// plays.
		if (AnimField == _req.Flag)
		{
			_req.Duration = Mathf.Max(_req.Duration, Floater + Delay);
			DoTweenAnim();
		}
	}

	protected override void Start()
	{
		base.Start();
	}
};
