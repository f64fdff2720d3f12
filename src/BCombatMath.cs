///////////////////////////////	战斗数学公式与引擎


using UnityEngine;
using UnityEngine.UI;

public static class BCombatMath{
	/// <summary>
	/// 攻击
	/// </summary>

	public static BCHurt Attack(BCAttacky _att,BCDenfency _denf){
		// Without defence the raw ATT is the damage. In vmValue mode, for example, ATT 200 with DD
		// 0.5 and DD_lim 0.45 gives 200*0.5*0.55 = 55.
		BCHurt _dHP=new BCHurt();
		if(_denf==null){
			_dHP.dHP=_att.ATT;
		}else{
			switch(_att.Mode){
			case BCAttacky.ATTMode.vmValue:
				_dHP.dHP=_att.ATT*(1-_denf.DD)*(1-_denf.DD_lim(_att.ATT));
				break;
			case BCAttacky.ATTMode.vmPercent:
				_dHP.dHP=_denf.HP*_att.ATT;
				break;
			case BCAttacky.ATTMode.vmPure:
				_dHP.dHP=_att.ATT;
				break;
			}
		}
		// Any result of zero or less, including a mode the switch doesn't cover, becomes 0.01, so
		// every hit takes some HP.
		if(_dHP.dHP<=0){
			_dHP.dHP=0.01f;
		}
		return _dHP;
	}


}
