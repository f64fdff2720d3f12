/*
 * Confirm button for a popup. On click it plays an optional sound and then reports 202 to its
 * parent module, which BUIPopupTipModule handles by closing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BUIPopupTipModConfirmBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_Normal;
    public BUIPopupTipModConfirmBtn()
	{
	}

    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
	{
		base.OnInit(_ParentModule, _Data);
	}

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
	}

    protected override void OnClick()
	{
		base.OnClick();
        if (Mod_SE_Normal != null) {
            // The sound plays only when an effect is assigned.
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
        }
		// Needs OnInit to have set m_ParentModule before the first click.
		m_ParentModule.OnComponentCall(this, string.Empty, 202, 0, null);
	}
}
