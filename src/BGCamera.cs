/*
 * Tags a camera object with a type and an id, and shows or hides it by setting its GameObject
 * active.
 */
using UnityEngine;

public class BGCamera : MonoBehaviour
{
    public EGameCameraType CurCameraType;
    public int id = 1;

    public Camera CurCamera
    {
        get
        {
            // Looked up on every read; null if the object has no Camera.
            return GetComponent<Camera>();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowCamera()
    {
        // When a parent is inactive, Show sets this object active but it stays hidden, and Hide
        // changes nothing.
        if (!gameObject.activeInHierarchy)
        {
	        this.gameObject.SetActive(true);
        }
    }

    public void HideCamera()
    {
        if (gameObject.activeInHierarchy)
        {
	        this.gameObject.SetActive(false);
        }
    }
}
