/*
 * Fans bullets symmetrically around the emitter's up direction from a point shifted by the offset
 * along right. Bullets go in mirrored pairs, and an odd count adds one straight up as the last
 * entry. The count, angle and offset come from the number loops, which Start seeds with the count
 * and angle fields. List resizing follows the same grow-or-disable rule as the rect emission.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrageEmission_Sector : BarrageEmission {
	public bool random=false;
	public float angle=0;
	public int count=0;
	#region interface
	protected override void Start ()
	{
		base.Start ();
		mRangeLoop=new BANumberLoop(RangeLoops,angle);
		mCountLoop=new BANumberLoop(CountLoops,count);
	}
	public override void Reset ()
	{
		base.Reset ();
	}
	public override List <BulletInitParams> GetInitParams ()
	{
		Quaternion _qua=Quaternion.identity;
		Vector2 _dir=Vector2.zero;

		int _count=CountNow;
		float _angle=RangeNow;
		float _offset=OffsetNow;

		#region 修正count 内的size
		if(mEmssions.Count!=_count){
			if(mEmssions.Count<_count){
				mEmssions.AddRange(new BulletInitParams[_count-mEmssions.Count] );
			}else{
				for(int i=_count;i<mEmssions.Count;i++){
					mEmssions[i].enable=false;
				}
			}
		}
		#endregion

		// The pair loop uses integer halving, so pair i sits at ±(i+1)*angle/2/(count/2). For
		// example, count 5 with angle 60 gives ±15 and ±30 plus a centre bullet, while count 4
		// gives the same pairs with no centre.
		for(int i=0;i<_count/2;i++){
			if(mEmssions[i*2]==null){
				mEmssions[i*2]=new BulletInitParams();
			}
			if(mEmssions[i*2+1]==null){
				mEmssions[i*2+1]=new BulletInitParams();
			}
			mEmssions[i*2].pos=transform.position+transform.right*_offset;
			mEmssions[i*2+1].pos=transform.position+transform.right*_offset;
			// In random mode both members of a pair share one random direction instead of
			// mirroring.
			if(random){
				_qua=Quaternion.AngleAxis(UnityEngine.Random.Range(_angle/-2,_angle/2),Vector3.forward);

				mEmssions[i*2].dir=_qua*transform.up;
				mEmssions[i*2+1].dir=_qua*transform.up;
			}else{
				_qua=Quaternion.AngleAxis((i+1)*_angle*0.5f/(_count/2),Vector3.forward);
				mEmssions[i*2].dir=_qua*transform.up;
				_qua=Quaternion.AngleAxis(-1*(i+1)*_angle*0.5f/(_count/2),Vector3.forward);

				mEmssions[i*2+1].dir=_qua*transform.up;
			}
			mEmssions[i*2].enable=true;
			mEmssions[i*2+1].enable=true;
		}
		// An odd count puts the remaining bullet in the last slot, pointing straight up.
		if(_count%2!=0){
			if(mEmssions[_count-1]==null){
				mEmssions[_count-1]=new BulletInitParams();
			}
			mEmssions[_count-1].pos=transform.position+transform.right*_offset;
			mEmssions[_count-1].dir=transform.up;
			mEmssions[_count-1].enable=true;
		}
		return base.GetInitParams ();
	}
	#endregion
}
