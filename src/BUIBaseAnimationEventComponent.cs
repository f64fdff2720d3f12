/*
 * Sets an integer parameter on an Animator. Awake finds the Animator when none is assigned and, if
 * AutoRun is on and StateName is set, writes State to that parameter once.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// U3d original's animation interface support.
/// </summary>
public class BUIBaseAnimationEventComponent : BUIBaseComponent
{
    /// <summary>
    /// Used as the name of the Animator's integer parameter that PlayAni writes.
    /// </summary>
    public string StateName;

    public Animator CurAni;

    public int State;

    public bool AutoRun;

    public bool IsEnablePlayAnim = true;

	// Use this for initialization
	void Awake () 
    {
        if (CurAni == null)
        {
            CurAni = GetComponent<Animator>();
        }

        if (AutoRun && !string.IsNullOrEmpty(StateName))
        {
            PlayAni(StateName, State);
        }
	}

    void OnEnable()
    {
    }

    /// <summary>
    /// Does nothing when there is no Animator. Otherwise it sets the named integer parameter to the
    /// given value.
    /// </summary>
    public void PlayAni(string _StateName, int _State)
    {
        if (CurAni != null)
        {
            CurAni.SetInteger(_StateName, _State);
        }
    }
}
