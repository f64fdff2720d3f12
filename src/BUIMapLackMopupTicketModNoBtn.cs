/*
 * Button that runs the base click handling, plays Mod_SE_No when it is set and sends message 202
 * to its parent module, which BUIMapLackMopupTicketMod handles by closing.
 */
using UnityEngine;

//------------------------------摘要----------------------------
//  文件名：BUIMapLackMopupTicketModNoBtn
//  时间：2015.9.16
//------------------------------------------------------------

public class BUIMapLackMopupTicketModNoBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_No;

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
        if (Mod_SE_No != null) {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_No);
        }
        // _LParam is 0, so the parent module's stored level is not sent.
        m_ParentModule.OnComponentCall(this, string.Empty, 202, 0, null);
        

    }
}
