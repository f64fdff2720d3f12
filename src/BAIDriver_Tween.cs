/*
 * Moves the AI owner with a DOTween tween toward the world point of To at Speed units per second,
 * and subclasses replace MakeTween to build other tweens. OnBegin applies the ease and loops,
 * wires completion to End and each loop to OnLooped, and falls back to the base StepLife timer
 * when no tween is made; pause and resume are passed on to the tween.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 利用Tween行走的方式
/// </summary>
[AddComponentMenu("SOLDANEX/AI/StepDriverTO")]
public class BAIDriver_Tween : BAIDriver
{
	//log 表示一次自己不会Invoke了，要进行一次循环被执行了。
	public int LoopCount=0;
	

	public Ease  MoveEase=Ease.Linear;

	public LoopType  LoopStyle=LoopType.Yoyo;

	public BPSapcePoint To;
	
	protected Tweener mTweener;
	protected Vector3 mDesnt;

	protected virtual Tweener MakeTween ()
	{
		mDesnt = To.WorldPoint ((IBAITargeted)AI);
		
		Tweener t=null;

		t=(AI.OwnerTrans.DOMove(mDesnt,Speed,false).SetSpeedBased());
		return t;
	}
	
	
	public override void Reset()
	{
		base.Reset ();
		mTweener.Kill (false);
		mTweener = null;
	}

	protected void OnTweenerComplete()
	{
		End();
	}
	
	protected override void OnBegin ()
	{
		mTweener = MakeTween ();
		if (mTweener != null) {
			mTweener.SetEase (MoveEase);
			mTweener.SetLoops (LoopCount, LoopStyle);
			mTweener.OnComplete (OnTweenerComplete);
            mTweener.OnStepComplete(OnLooped);
		} else {
			base.OnBegin ();
		}
	}

	protected override void OnPause ()
	{
		base.OnPause ();
		if (mTweener != null && mTweener.IsPlaying ()) {
			mTweener.Pause ();
		}
	}

	protected override void OnResume ()
	{
		base.OnResume ();
		if (mTweener != null && !mTweener.IsPlaying ()) {
			mTweener.Play ();
		}
	}
	

	
	protected override void OnEnd ()
	{
		base.OnEnd ();
		mTweener.Kill (false);
	}
}
