using UnityEngine;

/// <summary>
/// Test harness with four buttons along the bottom edge of the screen. Each button creates a window
/// from its template through NI.CreateWindow, sets its caption and shows it.
/// </summary>
public class TT_Windows : MonoBehaviour 
{
	public NIWindow WinMod_A;
	public NIWindow WinMod_B;
	public NIWindow WinMod_C;
	public NIWindow WinMod_D;
	
	NIWindow WinA;
	NIWindow WinB;
	
	void OnGUI()
	{
		
		GUILayout.BeginArea(new Rect(0f, Screen.height - 40, 500f, 100f));
		GUILayout.BeginHorizontal();
		
		if (GUILayout.Button("OpenA"))
		{
			NIWindow _win = NI.CreateWindow<NIWindow>(WinMod_A);
			// This caption prefixes "Window_" to the Nandle; the other buttons concatenate Namle
			// and Nandle instead.
			_win.Caption = string.Format("Window_{0}", _win.Nandle);
			_win.Show();
		}
		
		if (GUILayout.Button("OpenB"))
		{
			NIWindow _win = NI.CreateWindow<NIWindow>(WinMod_B);
			_win.Caption = _win.Namle + _win.Nandle;
			_win.Show();
		}
		
		if (GUILayout.Button("OpenC"))
		{
			NIWindow _win = NI.CreateWindow<NIWindow>(WinMod_C);
			_win.Caption = _win.Namle + _win.Nandle;
			_win.Show();
		}
		
		if (GUILayout.Button("OpenD"))
		{
			NIWindow _win = NI.CreateWindow<NIWindow>(WinMod_D);
			_win.Caption = _win.Namle + _win.Nandle;
			_win.Show();
		}
		
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
	}
}
