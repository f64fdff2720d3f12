using UnityEngine;

/// <summary>
/// AI的一个步骤,
/// 主要做一些AI路线的信息反馈，以及帮助Driver通知AI整个的AI完成信息。
/// 长度持续等
/// </summary>
[AddComponentMenu("SOLDANEX/AI/AIStep")]
public class BAIStep : MonoBehaviour
{
	/// <summary>
	/// 自己的管理者。
	/// </summary>
	[HideInInspector]
	public BAI AI;
	/// <summary>
	/// 控制的Driver列表 。
	/// </summary>
	protected BAIDriver[] mDrivers;
	/// <summary>
	/// 正在工作中
	/// </summary>
	public bool Running;
	/// <summary>
	/// 正在执行的Driver的序号 -1没有任何执行,从1开始到N(N是Length)
	/// </summary>
	public int NowDriver;
	/// <summary>
	/// 当前驱动结构，通过控制Now来做管理 。
	/// </summary>
	public BAIDriver Now {
		get {
			// NowDriver is 1-based; 0 means no driver has started yet, and anything past the array
			// length means the chain is exhausted, so both return null.
			if (NowDriver < 1 || NowDriver > mDrivers.Length)
				return null;
			else
				return mDrivers [NowDriver - 1];
		}
	}
	/// <summary>
	/// 初始化 。
	/// </summary>
	void Awake ()
	{
		// The step looks upward for its AI but only on its own object for drivers, so drivers must
		// sit on the same GameObject as the step; their order follows GetComponents.
		AI = GetComponentInParent<BAI> ();
		mDrivers = GetComponents<BAIDriver> ();
	}
	/// <summary>
	/// 释放时执行。
	/// </summary>
	void OnDisable ()
	{
		Reset ();
	}
	/// <summary>
	/// 驱动下一个步骤(执行执行下一个Driver),仅仅执行下一个，不包括其他动作.
	/// </summary>
	protected bool DriveNext ()
	{
		if (NowDriver < 0)
			NowDriver = 0;
		if (mDrivers == null) {
			End ();			
			return false;
		}
        
		// Increment first, then index with NowDriver - 1, so a step with three drivers runs
		// indices 0, 1, 2 and ends when NowDriver reaches 4.
		if (++NowDriver > mDrivers.Length) {
			End ();			
			return false;
		} else {			
			mDrivers [NowDriver - 1].Begin ();
			return true;
		}
	}
    /// <summary>
    /// 重置，一般用于退出步骤是的Reset.
    /// </summary>
    public void Reset()
    {
        NowDriver = 0;
        Running = false;

        if (mDrivers != null)
        {
            for (int i = 0; i < mDrivers.Length; i++)
                mDrivers[i].Reset();
        }
    }
	/// <summary>
	/// 开始要一个步骤，智能AI执行的调用。
	/// </summary>
	public void Begin ()
	{
		// Resetting before driving clears any leftover driver state and invokes from a previous
		// run of this step.
		Reset ();
		// Running is set before DriveNext, so if the first driver ends immediately, End still
		// notifies the AI.
		Running = true;
		
		if (DriveNext () == true) {
			// The step may already have ended during DriveNext or the StepBegin word.
			if (Running)
				SendWord(BAIWordType.wtStepBegin,0);
			if (Running)
				transform.BroadcastMessage("RequestStepBegin", SendMessageOptions.DontRequireReceiver);
		} else {
			// Reached when the step has no drivers; DriveNext has already ended the step, so End
			// returns at once.
			End();
		}
	}
	/// <summary>
	/// 停止
	/// </summary>
	public void End ()
	{
		// Guards against reentry: each driver's End calls OneDriverEnd, which calls DriveNext and
		// can reach End again.
		if (!Running)
			return;
		Running = false;
		
		//停止所有的Driver行为。
		foreach (BAIDriver I in mDrivers) {
			I.End ();
		}
		SendWord(BAIWordType.wtStepEnd,0);
		transform.BroadcastMessage("RequestStepEnd", SendMessageOptions.DontRequireReceiver);
		// Runs last so the AI sees this step already stopped and its end cue already broadcast.
		AI.OneStepEnd (this);
	}
	/// <summary>
	/// 一个小驱动程序无条件的结束了
	/// </summary>
	public void OneDriverEnd (BAIDriver _drive)
	{
		//最理想的步骤，就是等待上一个结束就开始下一个
		if (Running)
			DriveNext ();
	}
	
	public void OneDriveLooped(BAIDriver _drive)
	{
		SendWord(BAIWordType.wtDriverLoop,0);
	}
	
	/// <summary>
	/// 暂停
	/// </summary>
	public void Pause ()
	{
		if (Now != null)
			Now.Pause ();
	}
	/// <summary>
	/// 恢复运行
	/// </summary>
	public void Resume ()
	{
		if (Now != null)
			Now.Resume ();
	}
	

	/// <summary>
	/// 发送一个字符，激活收听的字符
	/// </summary>
	public void SendWord(string _word)
	{
		transform.BroadcastMessage("RequestAIWord",_word, SendMessageOptions.DontRequireReceiver);
	}
	
	#region 发送响应消息
	/// <summary>
	/// N is used only for wtDriverNum, e.g. N = 2 gives "DriverNum_2"; any unlisted value
	/// broadcasts an empty string.
	/// </summary>
	public void SendWord(BAIWordType W,int N)
	{
		string WordAct=string.Empty;
		switch(W)
		{
		case BAIWordType.wtStepBegin:
			WordAct="StepBegin";break;
		case BAIWordType.wtStepEnd:
			WordAct="StepEnd";break;
		case BAIWordType.wtDriverNum:
			WordAct="DriverNum_"+N.ToString();break;
		case BAIWordType.wtDriverLoop:
			WordAct="DriverLoop";break;
		case BAIWordType.wtFaceToTarget:
			WordAct="FaceToTarget";break;
		case BAIWordType.wtOnTargetX:
			WordAct="OnTargetX" ;break;
		case BAIWordType.wtOnTargetY:
			WordAct="OnTargetY";break;
		}
		
		transform.BroadcastMessage("RequestAIWord",WordAct, SendMessageOptions.DontRequireReceiver);
	}
	#endregion
}
