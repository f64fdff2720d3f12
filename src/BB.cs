/// ///////////////////////////////	游戏玩法道具(只要你携带上,在补充过程中,就应该显示道具的图标,也可以	BB基类	所有游戏玩法道具的基类(功能零时性道具，比如子弹、比如热气球、比如气垫等)///////////////////////////////


using System;
using UnityEngine;

/// <summary>
/// Awake looks the collider up in the children and sets it to non-trigger.
/// </summary>
[RequireComponent(typeof(Collider2D))]
public class BB : MonoBehaviour {
	/// <summary>
	/// Selects the test LiveCheck uses to expire the bullet: staying inside BBBound, elapsed time,
	/// or distance from the firing point. LifeMax is the limit for both the time and the distance
	/// modes.
	/// </summary>
	public enum BBLiveMode{
		lmByBound=0,
		lbByTime=1,
		lbByDistance=2,
	}
	public BBLiveMode LiveMode=BBLiveMode.lmByBound;

	/// <summary>
	/// 存活时间,近于这个时间会自动销毁
	/// </summary>
	public float LifeMax=10;

	public Transform TrailRoot;
	public EFFTrail Mod_Trail;
	/// <summary>
	/// 尾巴上会用到这个 增益
	/// </summary>
	public float Life{
		get{
			// Measured from _TimeOfLived, which Fire sets. Before the first Fire this is the time
			// since start-up.
			return Time.time-_TimeOfLived;
		}
	}
	public float LifePercent{
		get{
			// The 0.0001 keeps a LifeMax of 0 from dividing by zero. For example, Life 5 with
			// LifeMax 10 gives about 0.5.
			return Life/(LifeMax+0.0001f);
		}
	}

	/// <summary>
	/// The position at the last Fire, used as the origin for Distance.
	/// </summary>
	Vector2 _PosOfLived=Vector3.zero;
	public float Distance{
		get{
			return Vector2.Distance(transform.position,_PosOfLived);
		}
	}
	public float DistancePercent{
		get{
			return Distance/(LifeMax+0.0001f);
		}
	}

	/// <summary>
	/// Only hdOnce is acted on here: Hit then kills the bullet before its hit effects play.
	/// </summary>
	public enum BBLifeHurtMode{
		hdOnce=0,
		hdCount=1,
		hdLife=2,
	}
	public BBLifeHurtMode LifeHurtMode;

	/// <summary>
	/// Dead stores this value; FixedUpdate passes drSelf and Hit passes drHited.
	/// </summary>
	public enum BBDeadResult{
		drSelf=0,
		drHited=2,
	}

	public float Point=1;
	public ICSoundEFF Mod_ReliveSound;
	/// <summary>
	/// 出生特效
	/// </summary>
	public GameObject Mod_ReliveEFF;

	public BBDeadResult DeadResult;
	public EFF Mod_EffOnDead;
	public EFF Mod_EffOnHit;
	public ICSoundEFF Mod_Sound_OnDead;
	public ICSoundEFF Mod_Sound_OnHit;

	#region 属性
	protected GameObject mOwner;
	/// <summary>
	/// The scale captured in Awake. PowerUp scales from it and Resize restores it.
	/// </summary>
	Vector3 mOSize=Vector3.zero;
	float _TimeOfLived;
	float mEnSize=0;
	float mEnSpeed=0;
	#endregion

	protected Rigidbody2D mRigi;
	protected Collider2D mCollider;
	protected EFFTrail mTrail;

	/// <summary>
	/// A missing Rigidbody2D is added and every constraint is frozen, so physics neither moves nor
	/// rotates the bullet. GetComponentInChildren(true) also finds a collider on an inactive child.
	/// </summary>
	protected virtual void Awake(){
		mOSize=transform.localScale;
		mRigi=gameObject.GetComponent<Rigidbody2D>();
		if(mRigi==null){
			mRigi=gameObject.AddComponent<Rigidbody2D>();	
		}
		if(mRigi!=null){
			mRigi.constraints=RigidbodyConstraints2D.FreezeAll;
		}
		mCollider=GetComponentInChildren<Collider2D>(true);
		if(mCollider!=null){
			mCollider.isTrigger=false;
		}
	}

	#region 方法
	/// <summary>
	/// 死的时候就会响
	/// </summary>
	public BB Dead(BBDeadResult _dead){
		// The result is recorded and OnDead effects play before the object is deactivated, not
		// destroyed, so a later Fire can reactivate and reuse it. The trail is told separately
		// because it may sit under TrailRoot rather than under this object.
		DeadResult=_dead;
		OnDead();
		if(gameObject.activeSelf){
			gameObject.SetActive(false);
		}
		if(mTrail!=null){
			mTrail.Dead();
		}
		return this;
	}
	protected virtual void OnDead(){
		EFF.EFFPlay(transform,false,Mod_EffOnDead);
		ICSpeaker.SOUND.PlaySound(Mod_Sound_OnDead);
	}
	/// <summary>
	/// Fire will reset OwnerTransform must set
	/// </summary>
	public BB Fire(GameObject _ob){
		// Time and position are reset before the object is activated, so the next LiveCheck
		// measures from this shot. The layer is copied from the owner when there is one.
		mOwner=_ob;
		if(mOwner!=null){
			gameObject.layer=mOwner.layer;
		}
		_TimeOfLived=Time.time;
		_PosOfLived=transform.position;
		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}
		OnFire(mOwner);
		ICSpeaker.SOUND.PlaySound(Mod_ReliveSound);

		if(Mod_Trail!=null){
			// Each Fire creates a new trail instance and replaces the reference to the previous
			// one.
			mTrail=UnityEngine.Object.Instantiate(Mod_Trail) as EFFTrail;
			if(TrailRoot!=null){
				mTrail.transform.SetParent(TrailRoot);
			}else{
				mTrail.transform.SetParent(transform);//在编辑器中方便查看
			}
			mTrail.transform.localPosition=Vector3.zero;
			mTrail.transform.localRotation=Quaternion.identity;
		}
		// Any component on this object with a RequestOwnerTransformSet method receives the owner's
		// transform, or null. With no receiver, nothing happens.
		SendMessage("RequestOwnerTransformSet",mOwner==null?null:mOwner.transform,SendMessageOptions.DontRequireReceiver);
		return this;
	}
	protected virtual void OnFire(GameObject _ob){}

	/// <summary>
	/// 当被敌人打到后,可能需要回收，但是有的比如水般的东西就不需要回收,有的只是扣点血而已
	/// </summary>
	/// <param name="_who">打我的人</param>
	/// <param name="_dhp">打我的人伤害</param>
	public void Hit(GameObject _who,float _dhp){
		// In hdOnce mode the bullet dies first, then OnHit plays its effect at the stored
		// transform. In the other modes only the effect runs.
		if(LifeHurtMode==BBLifeHurtMode.hdOnce){
			Dead(BBDeadResult.drHited);
		}
		OnHit(_who,_dhp);
	}
	/// <summary>
	/// 这里调用播放骨骼，爆炸等效果
	/// </summary>
	protected virtual void OnHit(GameObject _who,float _dhp){
		EFF.EFFPlay(transform,false,Mod_EffOnHit);
		ICSpeaker.SOUND.PlaySound(Mod_Sound_OnHit);
	}
	#endregion

	#region 主循环
	/// <summary>
	/// Time mode stays alive while Life &lt;= LifeMax, but distance mode dies as soon as Distance
	/// reaches LifeMax; with LifeMax 10, the bullet dies at a distance of exactly 10.
	/// </summary>
	protected bool LiveCheck(){
		switch(LiveMode){
		case BBLiveMode.lmByBound:
			return BBBound.IN(transform.position);
		case BBLiveMode.lbByTime:
			return !(Life>LifeMax);
		case BBLiveMode.lbByDistance:
			return !(Distance>=LifeMax);
		default:
			return true;
		}
	}
	/// <summary>
	/// A failed check calls Dead, and the deactivation it causes stops further FixedUpdate calls
	/// until the next Fire.
	/// </summary>
	protected virtual void FixedUpdate(){
		if(!LiveCheck()){
			Dead(BBDeadResult.drSelf);
			return;
		}
	}
	#endregion

	#region 增益
	/// <summary>
	/// 增加子弹大小
	/// </summary>
	public virtual void PowerUp(float _power,float _time){
		// Scales from the original size, so repeated calls don't compound; for example, _power 0.5
		// gives 1.5 times the original scale until Resize runs _time seconds later.
		mEnSize=_power;
		transform.localScale=mOSize*(1+mEnSize);
		Invoke("Resize",_time);
	}
	void Resize(){
		mEnSize=0;
		transform.localScale=mOSize;
	}
	/// <summary>
	/// 临时增加 速度
	/// </summary>
	public virtual void SpeedUp(float _speed,float _time){
		mEnSpeed=_speed;
		Invoke("Respeed",_time);
	}
	void Respeed(){
		mEnSpeed=0;
	}
	#endregion
}
