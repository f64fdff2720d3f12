/*
 * Holds a public TouchPoint vector for other code to read or write.
 */
using UnityEngine;

public class MSInput : MonoBehaviour {
	
	public Vector2 TouchPoint;

	void Awake()
	{
	}

}
