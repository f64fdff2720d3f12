/*
 * Button component that, on a click, runs the base click handling, plays its optional sound, and
 * then sends hmtBreakThrough to its parent module with an empty message, a zero low parameter and
 * no data.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIHangarBreakThroughBtn : BUIBaseButtonComponent
{
    //参数
    public Image ImgIcon;
    public Text TxBreakCost;

    //声音&动效
    public ICSoundEFF Mod_SE_NormalBt;

    #region MonoBehaviour functions

    #endregion

    protected override void OnClick()
    {
        base.OnClick();
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        // No message is sent when no parent module is set. If the parent is
        // BUIHangarUpPlaneBreakMod, its OnComponentCall passes this type on to the window.
        if (m_ParentModule != null)
        {
            m_ParentModule.OnComponentCall(this, string.Empty, (int)UIHangarData.HangarMsgType.hmtBreakThrough, 0, null);
        }
    }

    #region Data Refresh


    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }

    #endregion
}
