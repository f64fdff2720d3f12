using UnityEngine;

public class SkillShieldTimePos : MonoBehaviour {

    public SkillShieldTimePos()
    {
    }
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
    }
}
