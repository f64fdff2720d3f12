using System.Collections;
using UnityEngine;


/// <summary>
/// Window holding cameras and a render texture. GetScreen binds BlurTexture as the render target
/// until the end of the frame, then restores the default target.
/// </summary>
public class NIWindowBlur : NIWindow
{
	public Camera 		Source;
	public Camera 		Blur;
	public RenderTexture BlurTexture;
	
	public Transform BKSprite;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	public void GetScreen()
	{
		StartCoroutine(ScreenToRenderRuner());
	}
	
	IEnumerator ScreenToRenderRuner()
	{
		Graphics.SetRenderTarget(BlurTexture);
		yield return new WaitForEndOfFrame();
		Graphics.SetRenderTarget(null);
	}
}
