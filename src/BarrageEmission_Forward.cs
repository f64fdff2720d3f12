/*
 * Emits a single bullet from the emitter's position along its up direction. Reset creates the one
 * list entry, so it must run before GetInitParams, as BBarrage does.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrageEmission_Forward : BarrageEmission {
	#region interface
	public override void Reset(){
		if(mEmssions.Count<=0){
			mEmssions.Add(new BulletInitParams());
		}
		base.Reset();
	}

	public override List<BulletInitParams> GetInitParams(){
		mEmssions[0].dir=transform.up;
		mEmssions[0].pos=transform.position;
		mEmssions[0].enable=true;
		return base.GetInitParams();
	}
	#endregion
}
