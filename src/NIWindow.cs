/*
 * A UI window control that shows and closes in phases. Show calls the OnShow hook and raises
 * mOnShow, then, after the returned delay, calls DoShow, which makes the window visible, starts
 * ShowJob and raises mAfterShow. Close starts CloseJob, raises mOnClose and schedules DoClose
 * after the longer of the OnClose delay and the job's duration. DoClose hides the window, raises
 * mAfterClose and, under cmDestroy, destroys it. Alpha, event blocking and pop order are routed to
 * a child NIWinCanvas when one exists.
 */
using System.Collections.Generic;
using UnityEngine;
using NL;

/// <summary>
/// 窗口
/// </summary>
[AddComponentMenu("NFrame/NI/Window")]
public class NIWindow : NIControl
{
	/// <summary>
	/// 标题
	/// </summary>
	public NILabel LB_Caption;
	/// <summary>
	/// 打开模型
	/// </summary>
	public NIShowModel ShowModel;
	/// <summary>
	/// CLose 模型
	/// </summary>
	public NICloseModel CloseModel;
	
	protected NIWinCanvas WinCanvas;

	public NSJob ShowJob;
	public NSJob CloseJob;
	
	protected event EventForNI mOnShow;
	protected event EventForNI mAfterShow;
	protected event EventForNI mOnClose;
	protected event EventForNI mAfterClose;
	
	public string Caption
	{
		get
		{
			if (LB_Caption != null) { return LB_Caption.NText; }
			return string.Empty;
		}
		set
		{
			if (LB_Caption != null) { LB_Caption.NText = value; }
		}
	}
	
	protected override bool HandleMessage (int _MessageID, string _Sender, string _Reciver, int _L, int _H, object _Data)
	{
		if(base.HandleMessage (_MessageID, _Sender, _Reciver, _L, _H, _Data))
		{
			switch(_MessageID)
			{
                // Show runs only when the base handler accepts the message.
                case 4101: Show(); break;
			}
			
			return true;
		}
		
		return false;
	}
	
	protected override void InterestAdd (ref List<int> _ListOfID)
	{
		base.InterestAdd (ref _ListOfID);
		
		// Adds 4101 to the subscribed IDs so that HandleMessage receives it.
		_ListOfID.Add(4101);
	}
	
	protected override void Awake ()
	{
		// When there is no canvas, the alpha, event and order overrides below fall back to the
		// base control or to 0.
		WinCanvas = transform.GetComponentInChildren<NIWinCanvas>();
		
		base.Awake ();
	}
	
	/// <summary>
	/// 窗体是否显示
	/// </summary>
	/// <value><c>true</c> if this instance is window show; otherwise, <c>false</c>.</value>
	public bool IsWindowShow
	{
		get { return CanVisible; }
	}
	
	protected override float GetAlpha ()
	{
		if (WinCanvas != null) { return WinCanvas.Alpha; }
		return base.GetAlpha ();
	}
	
	protected override void SetAlpha (float _a)
	{
		if (WinCanvas != null) { WinCanvas.Alpha = _a; }
		
		// Alpha is written to both the canvas and the base control.
		base.SetAlpha (_a);
	}
	
	protected override bool GetCanEnvent ()
	{
		if (WinCanvas != null) { return WinCanvas.CanvasRayCast; }
		return base.GetCanEnvent ();
	}
	
	protected override void SetCanEnvent (bool _can)
	{
		// Unlike SetAlpha, the base control is set only when there is no canvas.
		if (WinCanvas != null) { WinCanvas.CanvasRayCast = _can; }
		else { base.SetCanEnvent (_can); }
	}
	
	public int PopOrder
	{
		get
		{
			// The sort order is ten times the pop order, which leaves slots below each window for
			// backdrops. Integer division gives sort 30 back as 3, and a backdrop's sort 25 as 2.
			if (WinCanvas != null) { return WinCanvas.CanvasSort / 10; }
			return 0;
		}
		set
		{
			SetPopOrder(value);
		}
	}
	
	protected virtual void SetPopOrder(int _v)
	{
		if (WinCanvas != null) { WinCanvas.CanvasSort = _v * 10; }
	}
	
	public void SetOnShow(EventForNI _OnShow)
	{
		mOnShow += _OnShow;
	}
	
	public void SetAfterShow(EventForNI _AfterShow)
	{
		mAfterShow += _AfterShow;
	}
	
	public void Show()
	{
		float _time = OnShow();
		
		if (mOnShow != null) { mOnShow(this); }
		
		// Invoke finds DoShow by name, so renaming that method breaks the delayed path.
		if (_time > 0f) { Invoke("DoShow", _time); }
		else { DoShow(); }
	}
	
	public void Show(NIShowModel _model)
	{
		ShowModel = _model;
		Show(); 
	}
	
	protected virtual float OnShow()
	{
		return 0f;
	}
	
	protected virtual float AfterShow()
	{
		return 0f;
	}
	
	protected void DoShow()
	{
		CanVisible = true;
		if (ShowJob != null)
		{
			ShowJob.OwnerTrans = transform;
			ShowJob.Begin();
		}
		AfterShow();
		
		if (mAfterShow != null) { mAfterShow(this); }
	}


    public void SetOnClose(EventForNI _OnClose)
	{
		mOnClose += _OnClose;
	}
	
	public void SetAfterClose(EventForNI _AfterClose)
	{
		mAfterClose += _AfterClose;
	}
	
	public void Close()
	{
		float _time = OnClose();
		if(CloseJob!=null){
			// For example, if OnClose returns 0.2 and CloseJob lasts 0.5, DoClose runs after 0.5
			// s.
			_time = Mathf.Max(_time, CloseJob.Duration);
			CloseJob.OwnerTrans=transform;
			CloseJob.Begin();
		}
		if (mOnClose != null) { mOnClose(this); }
		
		// Unlike Show, closing always goes through Invoke, even when the delay is zero.
		Invoke("DoClose", _time);
	}
	
	public void Close(NICloseModel _model)
	{
		CloseModel = _model;
		Close(); 
	}
	
	protected virtual float OnClose()
	{
		return 0f;
	}
	
	protected virtual float AfterClose()
	{
		return 0f;
	}
	
	protected void DoClose()
	{
		CanVisible = false;
		AfterClose();
		
		if (mAfterClose != null) { mAfterClose(this); }
		
		// Destruction comes last, so the after-close handlers, including the manager's UnPop,
		// still get a live window.
		if (CloseModel == NICloseModel.cmDestroy) { Destroy(gameObject); }
	}
}
