/*
 * Handles the Yes button of the lack-of-diamonds prompt. A click plays the optional sound, reports
 * code 102 to the parent module just as the No button does, and then opens the diamond store
 * window.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUILackDiamModYesBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_Yes;
    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data = null)
    {
        base.OnInit(_ParentModule, _Data);
    }

    public override void CallComponentDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }

    protected override void OnClick()
    {
        base.OnClick();
        if (Mod_SE_Yes != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Yes);
        }
        m_ParentModule.OnComponentCall(this, string.Empty, 102);
        // The store opens only after OnComponentCall has returned, so the parent module has
        // handled code 102 by then.
        DTRoot.OPEN(EDTWindowType.EDT_MS_DiamStore);
    }
}
