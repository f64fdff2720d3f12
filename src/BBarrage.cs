/*
 * Fires rounds of pooled bullets from the child BarrageEmission components. Open restarts the
 * MainLoop coroutine, which waits delay seconds and then, while the component stays enabled, runs
 * ShootRound and waits duration seconds between rounds. Each round fires count volleys spaced by
 * rate seconds. For each volley it asks every emission for its spawn list, takes a BB from the
 * "Bullet" pool, places and orients it, passes the curves and start speed to a BBullet, fires it
 * with the owner's GameObject and gives it attack power through AddAttacky. Close, which the base
 * also calls from OnDisable, stops the coroutines.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


#region 发射场

/// <summary>
/// /二级:当BBarrage 非宿主
/// </summary>
public class BBarrage : BCombater {

	#region 发射设置
	[HeaderAttribute(".每轮发射控制：每次间隔，几次.")]
	public float rate=0;
	/// <summary>
	/// Compared as a float in ShootRound's loop, so a fractional value rounds up; for example, 2.5
	/// fires the volleys i=0, 1 and 2.
	/// </summary>
	public float count=0;

	[HeaderAttribute(" .使用的 子弹的 prefab.")]
	public BB bulletPrefab;

	[HeaderAttribute(" .可选项（子弹飞行的速度和缩放变化曲线.")]
	public BPCurve Curves;
	#endregion

	#region 独自声音管理
	private BarrageEmission[] emissions;
	public EFF Mod_EFF_Fire;
	public ICSoundEFF Mod_Sound_Fire;
	#endregion

	#region 需要调用的 接口
	float _opentime=0;
	float  _lastfire=0;
	protected override void OnEnable (){
		// The emission list is looked up only while it is missing or empty, then kept for later
		// enables.
		if(emissions==null || emissions.Length <1 ){
			emissions=GetComponentsInChildren<BarrageEmission>();
		}
		base.OnEnable();
	}

	public override void Close (){
		base.Close ();
		StopAllCoroutines ();
	}

	public override void Open (){
		base.Open ();
		// Any running loop is stopped first so that reopening never leaves two loops firing. This
		// runs even when base.Open returned early because the barrage was already running.
		StopAllCoroutines ();
		base.enabled = true;
		_opentime=Time.time;
		_lastfire=Time.time;

		// StartCoroutine needs an active object, so opening an inactive barrage only sets the
		// flags and times.
		if (gameObject.activeInHierarchy) {
			StartCoroutine (MainLoop ());
		}
	}
	#endregion
	IEnumerator MainLoop () {
		// 如果 还有 延迟 先等一段时间
		if (delay > 0) {
			yield return new WaitForSeconds (delay);
		}

		while (enabled) {
			// ShootRound yields only null, so stepping it by hand once per frame keeps its timing
			// while MainLoop waits for it to finish.
			IEnumerator _it = ShootRound ();
			while (_it.MoveNext ())
				yield return null; 
			yield return new WaitForSeconds (duration);

		}
}
	IEnumerator ShootRound () {
		float _timer = 0.0f;

		// The first volley of a round comes one frame after the round starts.
		yield return null;

		List<BulletInitParams> _pList=null;

		for(int i=0;i<count;i++){
			OnLoopShot();
			#region 弹幕特效&声音
			EFF.EFFPlay(transform,false,Mod_EFF_Fire);
			#endregion

			foreach(BarrageEmission em in emissions){
				em.Reset();
				_pList=em.GetInitParams();
				foreach(BulletInitParams p in _pList){
					if(p!=null && p.enable){
						BB _bb=(BPoolMan.POOL["Bullet"].Create<BB>(bulletPrefab));
						if(_bb!=null){
							_bb.transform.position=p.pos;
							_bb.transform.up=p.dir;
							BBullet _bullet=_bb.GetComponent<BBullet>();
							if(_bullet!=null && Curves!=null){
								_bullet.Curves=Curves;
								_bullet.SetSpeed(startSpeed);	
							}
							_bb.Fire(Owner==null?null:Owner.gameObject);
							// The split count is the emission's whole list size, which can include
							// entries that are disabled and were not fired.
							AddAttacky(_bb.gameObject,_pList.Count);
						}
					}
				}
			}
			yield return null;

			// The next volley waits one extra frame, then goes on until more than rate seconds
			// have passed, so there is at least one frame even when rate is 0.
			_timer=Time.time;
			yield return null;
			while((Time.time - _timer) <= rate) {
				yield return null;
			}
		}
	}
}
#endregion
