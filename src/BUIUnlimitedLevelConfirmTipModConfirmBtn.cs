/*
 * Confirm button for a tip module. On click it runs the base click handling, plays Mod_SE_Normal
 * when it is set and sends message 202 with _LParam 0 to its parent module.
 */
using UnityEngine;
using DG.Tweening;
using NL.U3D.UI.WindowFram;

//------------------------------摘要----------------------------
//  文件名：BUIUnlimitedLevelConfirmTipModConfirmBtn
//  时间：2015.09.23
//------------------------------------------------------------

public class BUIUnlimitedLevelConfirmTipModConfirmBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_Normal;



    /// <summary>
    /// OnInit and CallComponentDo only pass their arguments on to the base class.
    /// </summary>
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
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Normal);
        }
        // The parent module decides what 202 does; this button sends no level or text.
        m_ParentModule.OnComponentCall(this, string.Empty, 202, 0, null);
    }
}
