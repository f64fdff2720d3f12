/*
 * Holds current and next value texts; messages pass straight to the base, and nothing here writes
 * the texts.
 */
using UnityEngine.UI;
using NL.U3D.UI; 

public class BUIHangarUpPlaneTrudeValueCom : BUIBaseComponent {

	public Text TxCurValue;
	public Text TxNexValue;

	public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data){
		base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
	}
}
