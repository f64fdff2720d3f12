/*
 * Handles the confirm button of the unlimited-mode popup tip. A click plays the optional sound and
 * sends code 3 to the parent module, which the popup tip module treats as a request to close.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUISettleUnlimtedPopTipConfirmBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_Normal;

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
        if (Mod_SE_Normal != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
        }
        // Code 3 matches the close code that the popup tip module checks in OnComponentCall.
        m_ParentModule.OnComponentCall(this,string.Empty, 3, 0);
    }
}
