using UnityEngine;

/// <summary>
/// Holds an image and a score value for a rating display.
/// </summary>
public class BUIComEvaluate : MonoBehaviour 
{
    public UnityEngine.UI.Image image;
    public float score;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
