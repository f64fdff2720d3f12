/*
 * Places bullets along a line across the emitter's right axis, all heading up. The count, width
 * and offset come from the number loops, and Start replaces the range and count loops with ones
 * seeded by width and count. In random mode, each bullet gets its own random point within the
 * width, and the offset is ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrageEmission_Rect : BarrageEmission {
	public bool random=false;
	public float width=0;
	public int count=0;

	#region interface
	protected override void Start ()
	{
		base.Start ();
		mRangeLoop=new BANumberLoop(RangeLoops,width);
		mCountLoop=new BANumberLoop(CountLoops,count);
	}

	public override void Reset ()
	{
		base.Reset ();
	}
	public override List <BulletInitParams> GetInitParams ()
	{
		Vector3 _pos=Vector3.zero;
		Vector3 _step=Vector3.zero;
		Vector2 _dir=transform.up;
		int _count=CountNow;
		float _width=RangeNow;
		float _offset=OffsetNow;

		#region 修正count 内的size
		// Growing adds null slots that the loop below fills. Shrinking only disables the extra
		// entries, so they stay in the list for reuse.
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
		#region 非随机情况下 计算初始位置和步长
		if(!random){
			if(_count>1){
				// Spaced evenly from the left edge; for example, width 4, offset 0 and count 5
				// give positions -2, -1, 0, 1 and 2 along right. A single bullet sits at the
				// offset.
				_pos=transform.position+transform.right*(_offset-_width/2);//这样计算符合 ，左右移动分析的结果  
				_step=transform.right*_width/(_count-1);
			}else{
				_pos=transform.position+transform.right*_offset;
			}
		}
		#endregion

		for(int i=0;i<_count;i++){
			if(mEmssions[i]==null){
				mEmssions[i]=new BulletInitParams();
			}
			if(random){
				mEmssions[i].pos=transform.position+transform.right*_width*UnityEngine.Random.Range(-0.5f,0.5f);
			}else{
				mEmssions[i].pos=_pos;
				_pos+=_step;
			}
			mEmssions[i].dir=_dir;
			mEmssions[i].enable=true;
		}
		return base.GetInitParams ();
	}
	#endregion
}
