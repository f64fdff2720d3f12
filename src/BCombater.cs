///////////////////////////////	发射器



using UnityEngine;

/// <summary>
/// 战斗数值的计算方式选项
/// cdFixed		数值固定值
/// cdByOwner		数值继承主战机
/// cdDiviedByCount    继承主战机的数值/数量
/// </summary>
public enum BCombatMathOption{
	cdFixed=0,
	cdByOwner=1,
	cdDiviedByCount=2
}


/// <summary>
/// Base class for emitters. Open and Close toggle Runing and play their sounds, Start opens when
/// autoStart is set, and OnDisable closes.
/// </summary>
public class BCombater : MonoBehaviour {
	public BUUnit Owner{
		get{
			// The lookup runs again on each access until a BUUnit is found in the parents, then
			// the result is cached.
			if(mOwner==null){
				mOwner=GetComponentInParent<BUUnit>();
			}
			return mOwner;
		}
	}

	#region 战斗数值管理
	[HeaderAttribute("基礎傷害")]
	public float BaseAtt=0;
	#endregion


	#region 发射设置
	[HeaderAttribute(".自动开始；延迟执行.")]
	public bool autoStart=false;
	public float delay=0;

	[HeaderAttribute(".每轮发射前:间隔.子弹初始速度.")]
	public float duration=0;
	#endregion

	#region 战斗数值管理
	[HeaderAttribute("Combat  战斗数值选项  固定值，继承主战机，分摊到每一个.")]
	public BCombatMathOption CombatModel;
	#endregion

	#region 声音管理
	[HeaderAttribute("Open Close 的声音")]
	public ICSoundEFF Mod_Sound_Open;
	[HeaderAttribute("Open Close 的声音")]
	public ICSoundEFF Mod_Sound_Close;
	[HeaderAttribute("发射循环声音")]
	public ICSoundEFF Mod_Sound_ShotLoop;
	#endregion

	BUUnit mOwner;
	[HideInInspector]
	public bool Runing;
	/// <summary>
	/// Passed by BBarrage to each BBullet through SetSpeed before firing.
	/// </summary>
	public float startSpeed=1;

	/// <summary>
	/// 你的战斗力占100% 子弹获得这个倍数的战斗力
	/// </summary>
	public float CombatFactor = 1f;
	protected virtual void Start(){
		if(autoStart){
			Open();
		}
	}

	protected virtual void OnEnable(){
	}
	/// <summary>
	/// Closing on disable plays the close sound even if the emitter was never opened.
	/// </summary>
	protected virtual void OnDisable(){
		Close();
	}

	#region 开始 和结束
	public virtual void Open(){
		// A second Open while running is ignored here, though overrides may still act after
		// calling it.
		if(Runing){
			return;
		}
		Runing=true;
		ICSpeaker.SOUND.PlaySound(Mod_Sound_Open);
	}
	public virtual void Close(){
		Runing=false;
		ICSpeaker.SOUND.PlaySound(Mod_Sound_Close);
	}
	#endregion

	#region 额外功能
	/// <summary>
	/// 每次发射都会调用..
	/// </summary>
	float _lastLoopfire;
	public float MinDurationFire=0.2f;
	public virtual void OnLoopShot(){
		if(Runing){
			// Throttles the loop sound to at most once per MinDurationFire; with a rate of 0.05
			// and the default 0.2, it plays about every fourth volley.
			if(Time.time-_lastLoopfire>MinDurationFire){
				_lastLoopfire=Time.time;
				ICSpeaker.SOUND.PlaySound(Mod_Sound_ShotLoop);
			}
		}
	}
	#endregion

	/// <summary>
	/// Adds the attacky.
	/// </summary>
	/// <param name="_ob">_b.</param>
	/// <param name="_count">Count.当分裂攻击的时候用 一个攻击弹被分成N个一次性弹 _count指要分的数量,一定要保证 同一次 要分裂攻击的_count数量是一致的 如果不一致 那 数值就会分裂的不对</param>
	protected BCAttacky AddAttacky (GameObject _ob,int _count){
		// Owner power is Owner.ATT times CombatFactor, or CombatFactor alone when there is no
		// owner. For example, ATT 30, factor 2 and 3 bullets in cdDiviedByCount give 20 each;
		// cdFixed always uses CombatFactor.
		BCAttacky _at=BCAttacky.AddAttacky(_ob,Owner,0);
		float _owneratt=CombatFactor;
		if(Owner!=null){
			_owneratt=Owner.ATT*CombatFactor;
		}
		switch(CombatModel){
		case BCombatMathOption.cdByOwner:
			_at.ATT=_owneratt;
			break;
		case BCombatMathOption.cdDiviedByCount:
			// A count below 1 becomes 1 to avoid dividing by zero.
			if(_count<1){
				_count=1;
			}
			_at.ATT=_owneratt/_count;
			break;
		case BCombatMathOption.cdFixed:
			_at.ATT=CombatFactor;
			break;
		}

		return _at;
	}
}
