/// <summary>
/// 攻击力
/// trigges攻击的设置会发生替换  但是 _dhp会返还回来 不兼容
/// </summary>
using UnityEngine;
using UnityEngine.UI;

public class BCAttacky:MonoBehaviour {
	/// <summary>
	/// 1这次额外获得
	/// 2 这次额外获得(在当前基础上+120%)
	/// 3取代当前
	/// </summary>
	public enum ATTMode{
		vmValue=0,
		vmPercent=1,
		vmPure=2,
	}
	public ATTMode Mode;


	float m_ATT=1;
	float m_Crit=0;

	/// <summary>
	/// 猎物
	/// </summary>
	public GameObject Target;

	public float ATT{
		get{return m_ATT;}
		set{m_ATT=value;}
	}
	public float Crit{
		get{return m_Crit;}
		set{m_Crit=value;}
	}
	protected BB mOwerBB;
	protected BUUnit mOwner;
	public BUUnit Owner{
		get{return mOwner;}
	}
	public BCAttacky SetBB(BB _bb){
		mOwerBB=_bb;
		return this;
	}
	void Awake(){
		mOwerBB=GetComponent<BB>();
	}
	/// <summary>
	/// Returns false when a Target is set and _who is another unit. Otherwise it reports a hit with
	/// 0 damage to the bullet, which kills it in hdOnce mode, and returns true.
	/// </summary>
	public bool CanHitSome(BUUnit _who){
		if(Target!=null && Target!=_who.gameObject){
			return false;
		}
		if(mOwerBB!=null){
			mOwerBB.Hit(_who.gameObject,0);
		}
		return true;
	}
	public void Init(BUUnit _owner,float _att,float _crit){
		mOwner=_owner;
		ATT=_att;
		Crit=_crit;
	}
	/// <summary>
	/// A null owner leaves everything unchanged. Otherwise the current ATT is kept and Crit is
	/// reset to 0.
	/// </summary>
	public void Init(BUUnit _owner){
		if(_owner==null){
			return;
		}
		Init(_owner,m_ATT,0);
	}
	/// <summary>
	/// An existing component is reused, so a pooled bullet fired again keeps one BCAttacky. Owner,
	/// ATT and Crit are overwritten each time.
	/// </summary>
	public static BCAttacky AddAttacky(GameObject _who,BUUnit _owner,float _att){
		BCAttacky _at=_who.GetComponent<BCAttacky>();
		if(_at==null){
			_at=_who.AddComponent<BCAttacky>();
		}
		_at.mOwner=_owner;
		_at.ATT=_att;
		_at.Crit=0;
		return _at;
	}
}
