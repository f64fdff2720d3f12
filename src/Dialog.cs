using UnityEngine;

public class Dialog : MonoBehaviour {

	public DTOCC Occ;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OpenDialog()
	{
		if(Occ  != null)
		{
			// Occ is notified before activation on open and before deactivation on close.
			Occ.Open();
		}
		if(!gameObject.activeInHierarchy)
		{
			gameObject.SetActive(true);
		}
	}

	public void CloseDialog()
	{
		if(Occ != null)
		{
			Occ.Close();
		}
		if(gameObject.activeInHierarchy)
		{
			gameObject.SetActive(false);
		}
	}
}
