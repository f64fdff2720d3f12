using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Toggle base. Value changes go to ToggleCheck, which subclasses override.
/// </summary>
[RequireComponent(typeof(Toggle))]
public class BUIBaseToggleComponet : BUIBaseComponent
{
    public Toggle CurToggle;
	// Use this for initialization
	void Awake()
    {
        if (CurToggle == null)
        {
            CurToggle = GetComponent<Toggle>();
        }
        CurToggle.onValueChanged.AddListener(ToggleCheck);
	}

    /// <summary>
    /// For delegation
    /// </summary>
    /// <param name="_IsSelect"></param>
    public virtual void ToggleCheck(bool _IsSelect)
    { 
    
    }

    /// <summary>
    /// For Guide Invoke
    /// </summary>
    public void EventToggleClick()
    { 
        // A guide call always reports the toggle as selected, without changing the Toggle itself.
        ToggleCheck(true);
    }
}
