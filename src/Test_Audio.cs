/*
 * Initializes the audio manager at full global, music and sound volume on start, and loads a scene
 * by index on request.
 */
using UnityEngine;


using NL.U3D.IsolateModule;

public class Test_Audio : MonoBehaviour {


	public int m_NextLevel = 0;

	// Use this for initialization
	void Start () {
		NMAudioManager_Iso.Instance.Init(1.0f, 1.0f, 1.0f);
	}





	public void ToNextLevel()
	{
		Application.LoadLevel(m_NextLevel);
	}
}
