/*
 * Single-step attack enhance button: after base click handling it plays its sound if one is set
 * and reports hmtUpPlaneAttEnhanceClick to the parent module with no data.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;
using NL.Core.HotUpdate;

public class BUIHangarUpPlaneAttEnhanceBtn : BUIBaseButtonComponent
{
    public Image ImgIcon;

    public Text TxCost;

    public ICSoundEFF Mod_SE_NormalBt;

    protected override void OnClick()
    {
        base.OnClick();
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        if (m_ParentModule != null)
        {
            m_ParentModule.OnComponentCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtUpPlaneAttEnhanceClick, 0, null);
        }
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}
