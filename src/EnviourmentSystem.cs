/*
 * Scrolls child strips downward as an endless background: Start picks the main camera, derives the
 * visible half height and stacks the strips top to bottom; Update moves them, hides ones that
 * leave the view, and moves the bottom strip above the top one once the top has slid down.
 */
using UnityEngine;
using System.Collections.Generic;
public class EnviourmentSystem : MonoBehaviour
{
	[Tooltip("envWidth = Texture width / Texture pix per unit")]
	public float envWidth =8;
	public float firstOffset =1;
	public float checkZone =0.5f;
	public float speed;
	private LinkedList<EnviourmentRect> rects = new LinkedList<EnviourmentRect>();
	public Camera Cameras;
	
	private float checkHsh;
	private float firstCheck;
	
	public void Start()
	{
		if(Cameras == null)
		{
			foreach( var v in Camera.allCameras )
			{
				if(v == null){ continue;}
				var BGCam = v.GetComponent<BGCamera>();
				// There is no break, so if several main cameras exist the last one found wins.
				if(BGCam !=null && BGCam.CurCameraType == EGameCameraType.gctMain)
				{
					Cameras = BGCam.CurCamera;
				}
			}
		}
		
		ResetEnviourmentParam();
		
		ResetRect();
	}
	
	public void ResetEnviourmentParam()
	{
		Camera curCam = Cameras;
		
		// Visible height for a fixed world width, e.g. a 1080x1920 portrait view with envWidth 8
		// gives 1920/1080*8 ≈ 14.22, half 7.11, so checkHsh 7.61 and firstCheck 8.11.
		float iRealHeight = (float)curCam.pixelHeight * 1.0f / (float)curCam.pixelWidth * envWidth;
		
		float iHalfRealHeight = iRealHeight / 2;
		
		curCam.orthographic = true;
		
		checkHsh = iHalfRealHeight + checkZone;
		firstCheck = iHalfRealHeight + firstOffset;
	}
	
	
	
	private void ResetRect()
	{
		if(rects == null)
		{
			rects = new LinkedList<EnviourmentRect>();
		}
		else
		{
			rects.Clear();
		}
			
		EnviourmentRect[] allRect = this.GetComponentsInChildren<EnviourmentRect>();
		if( allRect == null || allRect.Length<1)
		{
			Debug.LogWarning("Cannot find Rect under Enviourment-" +  this.gameObject.name+ "!!!");
			return;
		}
		
		var pos = Vector3.zero;
		pos.y = firstCheck;
		EnviourmentRect v= null;
		for(int i =0, imax = allRect.Length; i < imax; i++)
		{
			v = allRect[i];
			pos.y -= v.halfHeight;
			rects.AddLast(v);
			v.transform.localPosition = pos;
			pos.y -= v.halfHeight;
			
			// The first strip stays active even if it starts beyond the view.
			if(i>0 && v.IsOutScreen(checkHsh) )
			{
				v.gameObject.SetActive(false);
				continue;
			}
			v.gameObject.SetActive(true);
			
		}
		
		
	}
	
	public void Update()
	{
		bool CheckedAvailable = false;
		foreach(var v in rects)
		{
			v.transform.Translate(Vector3.down * speed * Time.deltaTime);
			if(v.IsOutScreen( checkHsh ))
			{
				if(CheckedAvailable)
				{
					v.gameObject.SetActive(false);
					
					break;
				}
			}
			else
			{
				CheckedAvailable = true;
			}
		}
		
		if(rects.First != null)
		{
			
			var first = rects.First.Value;
			
			// The first strip starts exactly at firstCheck - halfHeight, so any downward move
			// triggers this; the last strip is then placed directly above it, edge to edge.
			if(first.transform.localPosition.y < firstCheck - first.halfHeight  )
			{
				var last = rects.Last;
				
				rects.RemoveLast();
				
				var pos = first.transform.localPosition;
				
				pos.y +=  first.halfHeight + last.Value.halfHeight;
				
				last.Value.transform.localPosition = pos;
				
				rects.AddFirst(last);
				last.Value.gameObject.SetActive(true);
				
				
			}
		}
	}
}
