/*
 * Button that runs the base click handling, plays Mod_SE_Yes when it is set, sends message 202 to
 * its parent module and then opens the store window itself.
 */
using UnityEngine;

//------------------------------摘要----------------------------
//  文件名：BUIMapLackMopupTicketModYesBtn
//  时间：2015.9.16
//------------------------------------------------------------

public class BUIMapLackMopupTicketModYesBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_Yes;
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
        if (Mod_SE_Yes != null) {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Yes);
        }
        // Sends 202 before opening the store, so BUIMapLackMopupTicketMod closes first, in the
        // same order its own OnClickYesBtn uses.
        m_ParentModule.OnComponentCall(this, string.Empty, 202, 0, null);
        DTRoot.OPEN(EDTWindowType.EDT_MS_Store);
    }
}
