using UnityEngine.SceneManagement;
using UnityEngine;

public class SceneTTTTT : MonoBehaviour
{
    // Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    /// <summary>
    /// Loads by name, so the scene must be listed in build settings.
    /// </summary>
    public void DOTss()
    {
        SceneManager.LoadScene("Sc_TTTTTestssssss");
    }
}
