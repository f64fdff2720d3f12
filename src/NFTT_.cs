/*
 * Test wrapper over NFSystem whose DoTest only runs the base behaviour.
 */
using UnityEngine;

public class NFTT_ : NFTest<NFSystem>
{
	protected override void DoTest ()
	{
		base.DoTest ();
	}
}
