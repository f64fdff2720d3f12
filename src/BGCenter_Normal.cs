/*
 * Battle center that only runs the base awake and start.
 */
using UnityEngine;
using UnityEngine.UI;

public class BGCenter_Normal:BGCenter 
{
    protected override void Awake ()
    {
        base.Awake();

    }

    protected override void Start ()
    {
        base.Start();

    }
}
