using UnityEngine;

public class ClearSave : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Fires once per press of K while both Shift and Control are held, so holding the combo
		// does not clear repeatedly.
		if(Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.LeftControl) && Input.GetKeyDown(KeyCode.K))
		{
			SaveFileManager.ClearCharactorSave("PlayerData");
		}
			
	}
}
