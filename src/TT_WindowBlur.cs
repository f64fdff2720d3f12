using UnityEngine;

/// <summary>
/// Test harness that draws a GetScreen button, which triggers the blur window on the same object.
/// </summary>
public class TT_WindowBlur : MonoBehaviour 
{
	protected NIWindowBlur Blur;
	void Awake()
	{
		Blur = transform.GetComponent<NIWindowBlur>();
	}
	
	void OnGUI()
	{
		if (GUI.Button(new Rect(0f, 100, 100, 30), "GetScreen"))
		{
			Blur.GetScreen();
		}
	}
}
