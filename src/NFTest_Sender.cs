using UnityEngine;

/// <summary>
/// Posts message 12 once per frame to load the message pool.
/// </summary>
public class NFTest_Sender : MonoBehaviour 
{
    
	// Use this for initialization
	void Start () 
	{	
	}
	
	// Update is called once per frame
	void Update () 
	{
		NFrame.MessagePool.Add(12 , string.Empty , string.Empty ,1 , 1 , null);
	}
}
