/*
 * Holds a UISkillUse reference; its Unity callbacks and its OnStart and OnEnd hooks have empty
 * bodies.
 */
using UnityEngine;

public class BGPlayerInput : MonoBehaviour {
    public UISkillUse SkillUse;

    private void Awake()
    {
    }

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void OnStart()
    {
        
    }

    public void OnEnd()
    {

    }
}
