using UnityEngine;

/// <summary>
/// Backdrop window sorting six below its window: order 3 gives sort 24.
/// </summary>
public class NIWindowFullBack : NIWindow 
{
	protected override void SetPopOrder (int _v)
	{
		if (WinCanvas != null) { WinCanvas.CanvasSort = _v * 10 - 6; }
	}
}
