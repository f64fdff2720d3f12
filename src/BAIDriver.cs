using UnityEngine;
using DG.Tweening;
using System.Collections;

public enum BAIDriveState
{
    dsNone,
    dsRuning,
    dsPaused,
    dsEnd
}
/// <summary>
/// AI的一个驱动器，
/// 这是一个驱动一个物体的状态。在Running方法内，可以让Transform，接受改变。如果要订制自己的
/// 驱动器，请参考子类。
/// 也有可能是当前逻辑操作。
/// </summary>
[AddComponentMenu("SOLDANEX/AI/StepDriver")]
public class BAIDriver : MonoBehaviour
{
    /// <summary>
    /// 当前状态
    /// </summary>
	public BAIDriveState State;
    /// <summary>
    /// 当前速度,如果小于.一次绑定,实际使用Owner.Speed;
    /// </summary>
	public float SpeedThis;
    /// <summary>
    /// 执行长度,单位是维序.
    /// </summary>
	public float StepLife;
    /// <summary>
    /// 自动面向。
    /// </summary>
	public BPFaceType FacerType;
    /// <summary>
    /// 自动面向的密度
    /// </summary>
	public Vector3 FaceDenst;

    /// <summary>
    /// 拥有AI
    /// </summary>
	[HideInInspector]
	public BAI AI;
    /// <summary>
    /// 拥有Step
    /// </summary>
	[HideInInspector]
	public BAIStep Owner;
    /// <summary>
    /// 移动的开始方向
    /// </summary>
	protected Vector3 _From;
    /// <summary>
    /// 移动的当前方向
    /// </summary>
	protected Vector3 _MoveDir;
    /// <summary>
    /// StepLife计时的结束时间
    /// </summary>
	private float _EndAt;
    /// <summary>
    /// 暂停时剩余的StepLife时间，小于0表示没有
    /// </summary>
	private float _PauseLeft = -1f;

    /// <summary>
    /// 本身的或者继承的速度。
    /// </summary>
	public float Speed {
		get {            
			// Zero means inherit; a driver whose own speed is exactly 0 cannot be made to stand
			// still this way.
			if (SpeedThis == 0)
				return Owner.AI.Speed;
			else
				return SpeedThis;
		}
	}

    /// <summary>
    /// 初始化
    /// </summary>
	void Awake ()
	{
		AI = GetComponentInParent<BAI>();
		Owner = GetComponent<BAIStep>();
	}
    /// <summary>
    /// 这个触发的原因在于，像ToTween这样的不回调用begin方法，但是要通知step，本次以循环，启动一次给step,step要求刷新一次
    /// 状态com
    /// </summary>
    protected void OnLooped()
    {
        if (Owner != null)
        {
            Owner.OneDriveLooped(this);
        }
    }
    /// <summary>
    /// 释放
    /// </summary>
	void OnDisable ()
	{
		Reset ();
	}

	/// <summary>
	/// 重置，但并不清空。
	/// </summary>
	public virtual void Reset ()
	{
		// Cancels the pending StepLife End so a reset driver cannot end a later run.
		CancelInvoke ();
		State = BAIDriveState.dsNone;
        
	}
    /// <summary>
    /// 开始执行
    /// </summary>
	public void Begin ()
	{

        if(AI.OwnerTrans!=null)
        {
		    _From = AI.OwnerTrans.position;            
        }
        else
        {
		    _From = transform.position;
        }
		// Uses the same OwnerTrans fallback as above.
		_MoveDir = AI.OwnerTrans != null ? AI.OwnerTrans.up : transform.up;

		State = BAIDriveState.dsRuning;
        // Coroutines cannot start on an inactive object; in that case the facing loop is skipped
        // but the driver still begins.
        if (this.gameObject.activeInHierarchy)
        {
            // Facing refreshes every SmartTime seconds rather than every frame.
            StartCoroutine(Runner(Owner.AI.SmartTime));
        }
        OnBegin();
	}
	/// <summary>
	/// 开始 
	/// </summary>
	virtual protected void OnBegin ()
	{
        // Base timer: a driver ends StepLife seconds after begin unless a subclass overrides
        // OnBegin without calling this.
        _EndAt = Time.time + StepLife;
        Invoke("End", StepLife);		
	}
	/// <summary>
	/// 暂停 
	/// </summary>
	public void Pause ()
	{
		if (State != BAIDriveState.dsPaused) {
			_PauseLeft = -1f;
			if (IsInvoking("End")) {
				_PauseLeft = Mathf.Max(0f, _EndAt - Time.time);
				CancelInvoke("End");
			}
		}
		State = BAIDriveState.dsPaused;
        OnPause();
	}
	/// <summary>
	/// 暂停 
	/// </summary>
	virtual protected void OnPause ()
	{
	}
	/// <summary>
	/// 恢复执行 
	/// </summary>
	public void Resume ()
	{
		if (State == BAIDriveState.dsEnd)
			return;

		//恢复执行，重新开始计数。
		if (State == BAIDriveState.dsPaused) {
			State = BAIDriveState.dsRuning;
			if (_PauseLeft >= 0f) {
				_EndAt = Time.time + _PauseLeft;
				Invoke("End", _PauseLeft);
				_PauseLeft = -1f;
			}
		}
        OnResume();
	}
		
	/// <summary>
	/// 恢复执行 
	/// </summary>
	virtual protected void OnResume ()
	{
	}
	/// <summary>
	/// 结束执行。 
	/// </summary>
	public void End ()
	{
        // Kills tweens and coroutines before the state check, so a repeated End still stops
        // motion.
        StopAllCoroutines();
        // This kills tweens on the driver's transform; tweens on OwnerTrans are held in mTweener
        // and killed by the tween driver.
        this.transform.DOKill();
		if (State == BAIDriveState.dsEnd)
			return;
		State = BAIDriveState.dsEnd;
        OnEnd();
		// Notifying the step advances it to the next driver, so End must be the last thing a
		// driver does in a frame.
		Owner.OneDriverEnd (this);
	}
	virtual protected void OnEnd(){}
	IEnumerator Runner(float _d)
	{
        while (State != BAIDriveState.dsEnd)
        {
            BPFacer.AddFace(AI.OwnerTrans, FacerType, FaceDenst, Owner.AI.Target);
		    yield return new WaitForSeconds(_d);
        }
	}

}
