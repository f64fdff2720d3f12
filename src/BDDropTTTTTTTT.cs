/*
 * Test hook that runs one Drop on its owner and keeps the results.
 */
using UnityEngine;

public class BDDropTTTTTTTT : NFTest<BDDrop> {

	public BDItemData[] Items;

	protected override void DoTest ()
	{
		BDItemGroup grp = Owner.Drop ();
		Items = grp.AsArry;

	}

}
