/*
 * Confirm button of the pay confirmation. On click it runs the base click handling first, then
 * plays Mod_SE_NormalBt if one is assigned.
 */
using UnityEngine;

public class BUIConfirmPayModYesBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_NormalBt;
    protected override void OnClick()
    {
        base.OnClick();

        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }


}
