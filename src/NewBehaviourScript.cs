using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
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
    /// Only writes a fixed line to the console.
    /// </summary>
    public void sdsajf()
    {
        Debug.Log("dasdasdsaasddsadasd");
    }
}
