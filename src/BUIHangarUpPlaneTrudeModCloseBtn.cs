/*
 * Button component for the close control that plays its optional sound after base click handling;
 * component calls simply pass to the base.
 */
using UnityEngine.UI;
using NL.U3D.UI;

public class BUIHangarUpPlaneTrudeModCloseBtn : BUIBaseButtonComponent {

	public ICSoundEFF Mod_SE_NormalBt;

	protected override void OnClick(){
		base.OnClick();
		if(Mod_SE_NormalBt != null){
			ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
		}
	}

	public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data){
		base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
	}
}
