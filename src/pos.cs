using UnityEngine;

/// <summary>
/// Does nothing each frame; kept only as an attachable component.
/// </summary>
public class pos : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
