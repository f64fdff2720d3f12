/*
 * Button component that shows or hides its own button from hero state messages and otherwise
 * defers to BUIBaseButtonComponent.
 */
using UnityEngine;
using NL.U3D.UI.WindowFram;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class BUIHangarUnlockPlaneBtn : BUIBaseButtonComponent
{
    /// <summary>
    /// 图片展示
    /// </summary>
    public Image ImgIcon;
    /// <summary>
    /// 解锁花费
    /// </summary>
    public Text TxUnlockCost;
    #region Sound
    /// <summary>
    /// 按钮点击音效
    /// </summary>
    public ICSoundEFF Mod_SE_NormalBt;
    #endregion

    protected override void OnClick()
    {
        base.OnClick();
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, params object[] _Data)
    {
        UIHangarData.HangarMsgType MsgType = (UIHangarData.HangarMsgType)_HParam;
        switch (MsgType)
        {
            case UIHangarData.HangarMsgType.hmtHeroState:
                if (m_Button != null)
                {
                    // For hmtHeroState, _Msg must parse as "True" or "False" (case ignored) or
                    // bool.Parse throws; true hides the button, false shows it.
                    m_Button.gameObject.SetActive(!bool.Parse(_Msg));
                }
                break;
        }
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}
