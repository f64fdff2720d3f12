/*
 * Main-scene loader that only forwards to BALoader and lets OnContinue set BAScense.Instance's
 * enter flag.
 */
using UnityEngine;

public class BALoaderToMain : BALoader
{

    
    // Use this for initialization
    protected override void OnEnable()
    {
        base.OnEnable();
    }
  
    protected override void Update()
    {
        base.Update();
    }

    public void OnContinue()
    {
        BAScense.Instance.SetIsEnter(true);
    }
}
