using UnityEngine;

/// <summary>
/// This component is empty; Start and Update do nothing.
/// </summary>
public class BKMzywSDK : MonoBehaviour
{
	public BKMzywSDK()
	{
	}

	// Use this for initialization
	void Start ()
	{
		
	}

	// Update is called once per frame
	void Update ()
	{
		
	}
}
