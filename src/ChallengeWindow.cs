using UnityEngine;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;

/// <summary>
/// Desktop window using only the base initialisation.
/// </summary>
public class ChallengeWindow : DeskTop
{
    protected override IEnumerator<int> Init()
    {
        return base.Init();
    }

    void OnEnable()
    {
        
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


}
