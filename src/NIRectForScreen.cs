using UnityEngine;

/// <summary>
/// Keeps this object's RectTransform; Start does nothing.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class NIRectForScreen : MonoBehaviour
{
    protected RectTransform RectTrans = null;

    // Use this for initialization
	void Awake ()
    {
        RectTrans = transform as RectTransform;
	}

    // Use this for initialization
	void Start ()
    { 
	}
}
