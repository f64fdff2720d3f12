/*
 * Table component for fight manual rows, adding nothing beyond the base Start.
 */
using UnityEngine;

public class BFightManualInfo : BCInfo<IFFightManualInfo>
{	
	protected override void Start ()
	{
		base.Start();
	}
}
