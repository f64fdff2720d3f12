///////////////////////////////	防御力


using UnityEngine;
using UnityEngine.UI;

public class BCDenfency:MonoBehaviour {
	public float HP=1;
	/// <summary>
	/// 减少伤害比率
	/// </summary>
	public float K=0.9f;
	public float Denfence=0;
	public float Durability=0;
	public float Lim=0;

	/// <summary>
	/// Reduction from defence: Denfence 50 gives 0.5, 0 gives 0, and larger values approach 1
	/// without reaching it.
	/// </summary>
	public float DD{
		get{
			return Denfence/(Denfence+50);
		}
	}
	public float DD_lim(float _att){
		if(_att<0){
			_att=0;
		}
		// K times the share of the attack above LimAtt. For example, HP 100, DD 0.5 and Lim 2 give
		// a LimAtt of about 100; an attack of 200 then gives 0.9*100/200 = 0.45. An attack at or
		// below LimAtt gives 0.
		return (K*Mathf.Max(0,UnLimAtt(_att))/(_att+0.0001f));
	}
	public float LimAtt(float _att){
		// Ignores its argument and depends only on HP, DD and Lim. A Lim of 0 makes it very large,
		// so DD_lim becomes 0.
		return HP/(1-DD)/(Lim+0.0001f);
	}
	public float UnLimAtt(float _att){
		return _att-LimAtt(_att);
	}

	/// <summary>
	/// Breakthrough 5
	/// </summary>
	public float BreakthroughAttack=10000;
	/// <summary>
	/// 音效间隔
	/// </summary>
	public float HurtCD=0.2f;
	public float LastHurt;
	/// <summary>
	/// Reuses an existing component and clamps negative defence and limit to 0. The final HP is
	/// _maxHP, with a negative value replaced by 1 while 0 is kept. _body.Owner must be non-null
	/// because it is read first.
	/// </summary>
	public static BCDenfency AddDenfency(BUBody _body,float _denfency,float _lim,float _maxHP){
		BCDenfency df=_body.GetComponent<BCDenfency>();
		if(df==null){
			df=_body.gameObject.AddComponent<BCDenfency>();
		}
		df.HP=_body.Owner.MaxHP;
		df.Denfence=_denfency;
		if(df.Denfence<0){
			df.Denfence=0;
		}

		df.Lim=_lim;
		if(df.Lim<0){
			df.Lim=0;
		}

		df.HP=_maxHP;
		if(df.HP<0){
			df.HP=1;
		}

		return df;
	}
}
