/*
 * Fans bullets from the emitter's position over angle degrees. Count and random are protected
 * defaults of 1 and false, so by default one bullet goes straight up. Reset resizes the list to
 * count, and it has to run before GetInitParams, which indexes count entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrageEmission_Rect_Rotate : BarrageEmission{
	protected bool random=false;
	public float angle=0;
	protected int count = 1;


	#region interface
	public override void Reset() {
		if(mEmssions.Count!=count ){
			if(mEmssions.Count<count ){
				mEmssions.AddRange(new BulletInitParams[count -mEmssions.Count] );
			}else{
				for(int i= count;i<mEmssions.Count;i++){
					mEmssions[i].enable=false;
				}
			}
		}
		base.Reset();
	}
	public override List <BulletInitParams> GetInitParams (){
		Quaternion _qua=Quaternion.identity;
		Vector2 _dir=Vector2.zero;
		if(!random){
			if(count > 1){
				_qua=Quaternion.AngleAxis(angle*(-0.5f+1/(count-1)),Vector3.forward);
				_dir=_qua*transform.up;
				// Neighbouring bullets differ by angle/(count-1), and each direction is the
				// previous one rotated by that step; for example, angle 90 with count 3 gives a
				// step of 45.
				_qua=Quaternion.AngleAxis(angle/(count-1),Vector3.forward);
			}else{
				_dir=transform.up;
			}
		}

		for(int i=0;i<count  ;i++){
			if(mEmssions[i]==null){
				mEmssions[i]=new BulletInitParams();
			}

			mEmssions[i].pos=transform.position;

			if(random){
				// Each bullet gets its own uniform random direction within ±angle/2 of up.
				_qua=Quaternion.AngleAxis(UnityEngine.Random.Range(angle/-2,angle/2),Vector3.forward);
				mEmssions[i].dir=_qua*transform.up;
			}else{
				mEmssions[i].dir=_dir;
				_dir=_qua*_dir;
			}
			mEmssions[i].enable=true;
		}
		return base.GetInitParams();
	}
	#endregion
	void FiexedUpdate(){

	}
}
