/*
 * Scales the frame delta time by NowSpeed; a NowSpeed of 0.5 halves it.
 */
using UnityEngine;

public class BSTimer : MonoBehaviour {

	public float NowSpeed=1 ;
	
	public float Delt
	{
		get
		{
			return Time.deltaTime*NowSpeed;
		}
	}
}
