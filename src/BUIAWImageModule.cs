using BTaskData;
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel shown only while the achievement tab is active; it has no behavior of its own.
/// </summary>
public class BUIAWImageModule : BUIBaseModule {

	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
