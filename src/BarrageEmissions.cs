/*
 * BulletInitParams describes one spawn: whether it is used, where it starts and which way it
 * points. BarrageEmission is the base of the emitters. It builds offset, range and count number
 * loops from its strings in Start and exposes their current values. Subclasses fill mEmssions in
 * Reset and GetInitParams, and the base GetInitParams returns that same list object. BBarrage
 * skips entries that are null or disabled.
 */
using UnityEngine;
using System.Collections.Generic;

public class BulletInitParams
{
	public bool enable=false;
	public Vector3 pos;
	public Vector2 dir;
}

public class BarrageEmission : MonoBehaviour {
	#region 数量变化波动循环
	/// <summary>
	/// 数量波动循环算法 用空格隔开
	/// 前面如果是c 则表示循环 
	/// Cin 10 p 2 p 3 p 5 表示 10，12，15，18，22，27..依次类推
	/// </summary>
	public string OffsetLoops;
	public string RangeLoops;
	public string CountLoops;

	protected BANumberLoop mOffsetLoop;
	protected BANumberLoop mRangeLoop;
	protected BANumberLoop mCountLoop;
	/// <summary>
	/// These read the loops built in Start, so they are only usable after Start has run.
	/// </summary>
	public float OffsetNow{get{
			return mOffsetLoop.Num;
		}}
	public float RangeNow{get{
			// A RangeZoom of 0 is stored back as 1 rather than collapsing the range.
			if(RangeZoom==0){
				RangeZoom=1;
			}
			return mRangeLoop.Num*RangeZoom;
		}}
	public int CountNow{get{
			// Truncates the loop value; for example, 2.9 gives 2 bullets.
			return (int)mCountLoop.Num;
		}}
	#endregion
	protected List<BulletInitParams> mEmssions=new List<BulletInitParams>();

	#region interface
	public virtual void Reset(){
	}

	protected virtual void Start(){
			// Offset and range start from 0 and count from 1; the Rect and Sector emissions then
			// rebuild the range and count loops with their own fields.
			mOffsetLoop=new BANumberLoop(OffsetLoops,0);
			mRangeLoop=new BANumberLoop(RangeLoops,0);
			mCountLoop=new BANumberLoop(CountLoops,1);
	}

	/// <summary>
	/// 用于计算 子弹的数量 子弹飞行方向  子弹的起始位置
	/// </summary>
	/// <returns>The init parameters.</returns>
	public virtual List<BulletInitParams> GetInitParams(){
		// Returns the live list rather than a copy, so later calls overwrite what earlier callers
		// received.
		return mEmssions;
	}

	public float RangeZoom=1;
	#endregion
}
