/*
 * Tweens the AI owner along a Catmull-Rom path through the world points of Spaces, at Speed units
 * per second; with no points it returns null.
 */
using UnityEngine;
using DG.Tweening;

[AddComponentMenu("SOLDANEX/AI/StepDriverPath")]
public class BAIDrive_Tween_Path : BAIDriver_Tween
{

	public BPSapcePoint[] Spaces;

	override protected Tweener MakeTween ()
	{
		Vector3[] V3s=new Vector3[Spaces.Length];
		for(int i=0;i<Spaces.Length;i++)
		{
			V3s[i]=Spaces[i].WorldPoint((IBAITargeted)AI);
		}
			
		Tweener t=null;
		if(V3s!=null&&V3s.Length>0)
		t=AI.OwnerTrans.DOPath(V3s,Speed,PathType.CatmullRom,PathMode.Full3D,10).SetSpeedBased();
		return t;
	}
	
}
