using UnityEngine;


/// <summary>
/// Occlusion backdrop sorting five below its window: order 3 gives sort 25.
/// </summary>
public class NIWindowOCC : NIWindow 
{
	protected override void SetPopOrder (int _v)
	{
		if (WinCanvas != null) { WinCanvas.CanvasSort = _v * 10 - 5; }
	}
	
}
