/*
 * A settlement-screen module with no behaviour beyond what its base module supplies.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUISettleBottomMod : BUIBaseModule
{
	public BUISettleBottomMod()
        :
        base()
    {
        
    }

    private void Start()
    {
    }

    private void Update()
    {
    }
}
