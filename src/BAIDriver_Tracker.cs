using UnityEngine;

/// <summary>
/// 本类对IBTTargeted的使用方式，
/// </summary>
[AddComponentMenu("SOLDANEX/AI/StepDriverTracker")]
public class BAIDriver_Tracker : BAIDriver {
    /// <summary>
    /// 计算的目标坐标
    /// </summary>
	protected Vector3 mTargetPos=Vector3.zero;
    /// <summary>
    /// 标志，是否最后的位置时刻,控制最终减速。
    /// </summary>
	public bool IsFinnal = false;
    /// <summary>
    /// 开启自动减速标志。
    /// </summary>
	public bool MoterBoo=false;
    /// <summary>
    /// 电机累加器。标志电机启动的时间长。
    /// </summary>
	protected float _MoterTime=0;
    /// <summary>
    /// 电机长度.
    /// </summary>
	public float MoterLife=5f;
    /// <summary>
    /// 到达目标位置就结束。
    /// </summary>
	public bool AutoEnd=false;
	
	
	protected override void OnBegin ()
	{
        // A target of zero stays until RequestAITarget arrives, so the driver first steers toward
        // the world origin.
        mTargetPos = Vector3.zero;
		IsFinnal = false;
		MoterBoo = false;
		_MoterTime = 0;
	}
	
	protected void RequestAITarget (Vector3 _pos)
	{
		mTargetPos = _pos;
	}

	// Update is called once per frame
	void Update () {
		if (State != BAIDriveState.dsRuning)
			return;
		
		float _d = Vector3.Distance (AI.OwnerTrans.position, mTargetPos);

        if (!MoterBoo)
        {
            // The motor timer arms once the driver comes within 5 units of the target, and after
            // that it keeps counting.
            MoterBoo = _d < 5;
        }
        else
        {
            _MoterTime += Time.deltaTime;    
            // After MoterLife seconds within range, steering stops or the driver ends, so it
            // cannot orbit forever.
            if (_MoterTime > MoterLife)
            {
                if (AutoEnd)
                    End();
                else
                    IsFinnal = true;
            }
        }
        if (!IsFinnal)
        {
            Vector3 _to = (mTargetPos - AI.OwnerTrans.position).normalized;
		
            float _ang = Vector3.Angle(_to,_MoveDir);
            // Turns at most TrunSpeed degrees per second, and only when the error exceeds
            // SmartAngle, which leaves a dead zone against jitter.
            if (_ang > AI.SmartAngle)
            {
                float _angs = AI.TrunSpeed * Time.deltaTime;
                Quaternion _xx = Quaternion.AngleAxis(_angs, Vector3.forward);
                // A negative z cross product means the target is clockwise of the move direction,
                // so the rotation flips.
                if (Vector3.Cross(_MoveDir, _to).z < 0)                
                    _xx = Quaternion.AngleAxis(-1 * _angs, Vector3.forward);                
                _MoveDir = _xx * _MoveDir;                
            }
		
            IsFinnal = _d < AI.SmartSpace;
		    if (IsFinnal && AutoEnd)
		    {
			    End ();
		    }
        }		

		// Uses this driver's Speed (the AI's speed unless SpeedThis is set), and keeps moving after
		// IsFinnal along the last heading.
		Owner.AI.OwnerTrans.position += (_MoveDir * Speed * Time.deltaTime);		
	}	
}
