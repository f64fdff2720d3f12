/*
 * Tweens localScale from From to To. It plays on enable or disable unless the field filter blocks
 * it, and also on a RequestAnim call with a matching field.
 */
using UnityEngine;
using DG.Tweening;

public class BUIAnim_Scale : BUIAnimTranser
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
		// The scale is set to From before the tween is built.
		transform.localScale = From;

		switch (MountType)
		{
			case EAnimMountType.eAM_Transform:
			{
				Twer = transform.DOScale(To, Floater);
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
			// Raises the requester's Duration to at least Floater plus Delay, so the sender waits
			// for this tween to finish.
			_req.Duration = Mathf.Max(_req.Duration, Floater + Delay);
			DoTweenAnim();
		}
	}

	protected override void Start()
	{
		// Start runs after the first OnEnable, so this zero overwrites the From scale that
		// DoTweenAnim set there.
		transform.localScale = Vector3.zero;
		base.Start();
	}
};
