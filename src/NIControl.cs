/*
 * Base for UI controls. At Start it looks up the nearest NIWindow on this object or its parents,
 * which is where controls send their events.
 */
using UnityEngine;

public class NIControl : NObject
{
    [HideInInspector]
    public NIWindow Window =  null;

    // Use this for initialization
    override protected void Start()
    {
        base.Start();

        Window = transform.GetComponentInParent<NIWindow>();
    } 
}
