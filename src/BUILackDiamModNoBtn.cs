/*
 * Handles the No button of the lack-of-diamonds prompt. A click runs the base click handling,
 * plays the optional sound if one is set, and then reports code 102 to the parent module, which
 * decides how to react.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUILackDiamModNoBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_No;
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
        if (Mod_SE_No != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_No);
        }
        // The message is empty, so the parent module can tell this call only by the sender and the
        // code 102.
        m_ParentModule.OnComponentCall(this,string.Empty, 102);
    }
}
