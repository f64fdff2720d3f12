/*
 * Eases one displayed fill value toward a requested target each frame and pushes it to a
 * BUIComFillImage. Subclasses hook NormalState and FullState; SetFillAmount sets the target for
 * easing, while ResetFillAmount jumps straight to it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 进度条的逻辑算法（数据传到这里来了）
/// 之前的数据存在吗？不存在啊
/// 
/// 载体进度条的一个满状态（237），一个空的状态（0）
/// </summary>
[System.Serializable]
public class BUIComFillSingle : MonoBehaviour
{
	[SerializeField]
	protected BUIComFillImage mFillImage;
	// 请求播放的进度和进度条动画的进度不一定相同
	protected float mFillAmount = 1f;
	protected float mCurPercent;
    public float InitFillAmount = 1.0f;
    /// <summary>
    /// 速率
    /// </summary>
    public float FillRate = 1.0f;

	private System.Action Callback_Start;
	private System.Action Callback_Complete;
    protected virtual void OnEnable(){
        // mFillImage must be assigned; its image and both values start from InitFillAmount.
        mFillImage.FillImage.fillAmount = InitFillAmount;
        mCurPercent = InitFillAmount;
        mFillAmount = InitFillAmount;
    }
	public void Start(){
	}
	protected void TickLerp(){
		if(mCurPercent > 1.0f){
			FullState();
		}
		else if(mFillAmount != mCurPercent){
			// Lerp by FillRate*deltaTime closes a fraction of the gap each frame: from 1 toward
			// 0.5 with FillRate 1 and 0.02 s frames, the first step gives 0.99.
			mFillAmount = Mathf.Lerp(mFillAmount, mCurPercent, FillRate * Time.deltaTime);
			// Within 0.01 the value snaps, so the completion callback fires once on arrival and
			// later frames skip this branch.
			if(Mathf.Abs(mFillAmount - mCurPercent) < 0.01f){
				mFillAmount = mCurPercent;
				if(Callback_Complete != null){
					Callback_Complete();
				}
			}
			// 数据是否发生变化（内部进度条是否发生变化）
			NormalState();
			// 设置进度条数据
			mFillImage.SetFillAmount(mFillAmount);
		}
	}

	virtual protected void Update(){
		TickLerp();
	}
	/// <summary>
	/// 重置填充量（马上响应）
	/// </summary>
	/// <param name="_per">Per.</param>
	public void ResetFillAmount(float _per){
		mCurPercent = _per;
		mFillAmount = mCurPercent;
	}
	/// <summary>
	/// 缓慢填充到指定量
	/// </summary>
	/// <param name="_per">Per.</param>
	public virtual void SetFillAmount(float _per){
		mCurPercent = _per;
	}
	/// <summary>
	/// 监测进度条是否出现变化
	/// </summary>
	/// <returns></returns>
	/// <param name="_per">Per.</param>
	public bool IsFillAmount(float _per){
		bool _isChange = false;
		// True when _per differs from the displayed value by more than 0.00001.
		if(Mathf.Abs(_per - mFillAmount) > 0.00001f){
			_isChange = true;
		}
		return _isChange;
	}
	virtual public void SetOnStart(System.Action _OnStart){
		while (Callback_Start != null)
		{
			Callback_Start -=  Callback_Start;;
		}
		Callback_Start = _OnStart;
	}
	virtual public void SetOnComplete(System.Action _OnComplete){
		while (Callback_Complete != null)
		{
			Callback_Complete -=  Callback_Complete;
		}
		Callback_Complete = _OnComplete;
	}
	virtual protected void FullState(){
		//　一些图片刷新切换的操作
	}
	virtual protected void NormalState(){
		// 一些图片刷新切换的操作
	}
}
