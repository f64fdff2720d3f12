/*
 * Unlock button for a role: a click plays its sound and reports hmtUpHeroUnlockClick to the parent
 * module, and a Normal message sets whether it is visible.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;
using NL.Core.HotUpdate;

public class BUIHangarUpHeroUnlockBtn : BUIBaseButtonComponent
{
    public Image ImgIcon;

    public Text TxUnlockCost;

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
            m_ParentModule.OnComponentCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtUpHeroUnlockClick, 0, null);
        }
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        if (_HParam == (int)UINormalData.SMGT.Normal && m_Button != null)
        {
            // Here true shows the button, the opposite of the enhance button, so the same boolean
            // message shows one of the two and hides the other.
            m_Button.gameObject.SetActive(bool.Parse(_Msg));
        }
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}
