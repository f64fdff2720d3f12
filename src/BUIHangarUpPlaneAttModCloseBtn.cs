/*
 * Close-button component that runs base click handling and plays its sound if one is set; it sends
 * no message to its parent module.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;
using NL.Core.HotUpdate;

public class BUIHangarUpPlaneAttModCloseBtn : BUIBaseButtonComponent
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
