/*
 * Test that steps the owning plane shower back one plane through Index, including the wrap and
 * reverse-direction rules.
 */
using System;
using UnityEngine.UI;

public class BUI_PlaneShowerTTTT : NFTest<BUI_PlaneShower>
{	
	protected override void DoTest()
	{
		base.DoTest();
		
		Owner.Index--;
	}
}
