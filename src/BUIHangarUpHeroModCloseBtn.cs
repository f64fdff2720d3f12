/*
 * Close-button component whose OnClick override is empty, so a click runs neither the base
 * handling nor its sound.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;
using NL.Core.HotUpdate;

public class BUIHangarUpHeroModCloseBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_NormalBt;

    protected override void OnClick()
    {
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}
