/*
 * Keeps one scene-wide registry of UI windows and controls how they stack. CreateWindow
 * instantiates a window from a template, parents it under this manager, appends it to Windows and
 * hooks its show and after-close events. When a window shows, Pop moves it to index 0 and gives it
 * a new, higher PopOrder, and the shared occlusion or full-back window takes the same order so
 * that it sorts just behind it. When a window finishes closing, UnPop closes that backdrop, moves
 * the window to the end and pops the first visible window again.
 */
using UnityEngine;
using System.Collections.Generic;
using NL;
/// <summary>
/// UI 单元
/// </summary>
[AddComponentMenu("NFrame/NI/NI manager")]
public class NI : MonoBehaviour 
{	
	public Camera UICamera;
	
	public NIWindowOCC MOD_WinOCC;
	public NIWindowFullBack Mod_WinFullBack;
	
	protected NIWindowOCC WIN_OCC;
	protected NIWindowFullBack WIN_FullBack;
	
	/// <summary>
	/// Shared counter. Each Pop increments it, so the window shown most recently gets the highest
	/// order.
	/// </summary>
	protected static int ORDERID = 0;
	
	public List<NIWindow> Windows = new List<NIWindow>();
	
	public NIWindow Topest { get { return GetTopest(); } }
	
	public static NI Instance;
	
	/// <summary>
	/// Scans from index 0, so the first visible entry wins, which is the most recently popped
	/// window that is still shown. Returns null when no window is visible.
	/// </summary>
	public NIWindow GetTopest()
	{
		NIWindow _win = null;

        for (int _i = 0; _i < Windows.Count; _i++)
        {
			_win = Windows[_i];
			
			if (_win != null && _win.CanVisible) { return _win; }
		}

        return null;
	}
	
	protected void WindowSubIn(NIWindow _win)
	{
		_win.transform.SetParent(Instance.transform);
	}
	
	protected void RegistryWindow(NIWindow _win, bool _popest)
	{
		if (!Windows.Contains(_win))
		{
			if (_popest) { Windows.Insert(0, _win); }
			else { Windows.Add(_win); }
			
			_win.SetOnShow(Instance.OnWindowShow);
			_win.SetAfterClose(Instance.OnWindowClose);
		}
	}
	
	protected void UnRegistryWindow(NIWindow _win)
	{
		if (Windows.Contains(_win)) { Windows.Remove(_win); }
	}
	
	protected void OnWindowShow(NIWindow _sender)
	{
			if(_sender==null){return;}
			Pop(_sender);	
	}
	
	protected void Pop(NIWindow _win)
	{
		int _index = Windows.IndexOf(_win);
		
		// A window shown without going through CreateWindow is registered at the front here.
		if (_index < 0) { RegistryWindow(_win, true); }
		else if (_index > 0)
		{
			Windows.Remove(_win);
			Windows.Insert(0, _win);
		}
		
        _win.PopOrder = ++ORDERID;

		if (_win.ShowModel == NIShowModel.smOCC)
		{
			// The backdrop gets the same order, and its SetPopOrder subtracts 5. For example,
			// order 3 gives the window sort 30 and the backdrop sort 25.
			WIN_OCC.PopOrder = ORDERID; WIN_OCC.Show();
		}
		else if (_win.ShowModel == NIShowModel.smOnlyOne)
		{
			WIN_FullBack.PopOrder = ORDERID; WIN_FullBack.Show();
		}
	}
	
	protected void UnPop(NIWindow _win)
	{
		if (_win == null) { return; }
		
		if (_win.ShowModel == NIShowModel.smOCC)
		{
			WIN_OCC.Close();
		}
		else if (_win.ShowModel == NIShowModel.smOnlyOne)
		{
			WIN_FullBack.Close();
		}
		
		int _index = Windows.IndexOf(_win);

        // The window's own DoClose has already set CanVisible false before this runs, so GetTopest
        // below skips it.
        if (_index < 0) { RegistryWindow(_win, false); }
		else if (_index == 0)
		{
			Windows.Remove(_win); Windows.Add(_win);
		}
		
		// The backdrop was closed above, so popping the next visible window restores a backdrop
		// for it if its ShowModel needs one.
		NIWindow _The = Topest;
		
		if (_The != null) { Pop(_The); }
	}
	
	protected void OnWindowClose(NIWindow _sender)
	{
			if(_sender==null){return;}
			UnPop(_sender);
	}
	
	void Awake () 
	{
		// Set before anything else, because CreateWindow only parents and registers windows when
		// Instance is non-null.
		Instance = this;
		
		if (MOD_WinOCC != null)
		{
			WIN_OCC = Instantiate<NIWindowOCC>(MOD_WinOCC);
			WindowSubIn(WIN_OCC);
		}
		
		if (Mod_WinFullBack != null)
		{
			WIN_FullBack = Instantiate<NIWindowFullBack>(Mod_WinFullBack);
			WindowSubIn(WIN_FullBack);
		}
	}
	
	public void OCCShow(bool _show)
	{
		if (WIN_OCC != null)
		{
			if (_show) 	{ WIN_OCC.Show();}
			else { WIN_OCC.Close(); }
		}
	}
	
	public void FullBackShow(bool _show)
	{
		if (WIN_FullBack != null)
		{
			if (_show) 	{ WIN_FullBack.Show();}
			else { WIN_FullBack.Close(); }
		}
	}
	
	public static T CreateWindow<T>(NIWindow _Mod) where T : NIWindow
	{
		if (_Mod == null) { return null; }
		
		T _win = Instantiate<NIWindow>(_Mod) as T;
		
		if (_win == null) { return null; }
		
		// For example, template "Box" with Nandle 7 gives the name "Box(7)".
		_win.name = string.Format("{0}({1})", _Mod.name, _win.Nandle);
		
		if (Instance != null)
		{
			Instance.WindowSubIn(_win);
			Instance.RegistryWindow(_win, false);
		}
		
		return _win;
	}
	
	public static void OCC(bool _show)
	{
		if (Instance != null) 
		{
			Instance.OCCShow(_show);
		}
	}
	public static void FullBack(bool _show)
	{
		if (Instance != null) 
		{
			Instance.FullBackShow(_show);
		}
	}
}
