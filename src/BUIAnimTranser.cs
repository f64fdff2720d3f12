/*
 * Base for Vector3 transform tweens that are configured in the inspector. A subclass builds a
 * tween into Twer and then calls SetTweenOption, which applies the easing, delay and loop count.
 */
using UnityEngine;
using DG.Tweening;

public class BUIAnimTranser : BUIAnimSprite
{
	[Header("初始值：")]
	public	Vector3			From = new Vector3();

	[Header("结束值：")]
	public	Vector3			To = new Vector3();

	[Header("动画持续时间 or 动画速度：")]
	public	float			Floater = 0f;

	[Header("动画曲线Curve型：")]
	public	AnimationCurve	AnimCurve = null;

	[Header("动画曲线枚举型：")]
	public	Ease			EaseType = Ease.Linear;

	[Header("动画延迟时间：")]
	public float Delay = 0f;

	[Header("循环类型：")]
	public	LoopType		LType;

	[Header("循环次数：")]
	public int LCount;

	//-------------
	protected	Vector3		mEnd;
	/// <summary>
	/// Twer is null until a subclass assigns it, and SetTweenOption needs it to be set first.
	/// </summary>
	protected Tweener		Twer = null;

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
		return true;
	}

	protected override bool OnDisable()
	{
		if (!base.OnDisable())
		{
			return false;
		}
		return true;
	}

	protected override void Start()
	{
		base.Start();
	}

	protected void SetTweenOption()
	{
		// Ease.Unset means the AnimationCurve shapes the tween in place of a preset ease.
		if (EaseType == Ease.Unset)
		{
			Twer.SetEase(AnimCurve);
		}
		else
		{
			Twer.SetEase(EaseType);
		}
		Twer.SetDelay(Delay);
		// In DOTween, a loop count of -1 loops forever.
		Twer.SetLoops(LCount);
	}
};
