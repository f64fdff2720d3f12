/*
 * Achievement tab button. On selection it tells its parent module, and a message with HParam 2
 * shows or hides its red dot from _Msg parsed as a bool.
 */
using UnityEngine;

/// <summary>
/// 类名：成就总控件按钮
/// </summary>
public class BUIOpenAchievementBtn : BUIBaseToggleComponet
{

    //小红点提示
    public GameObject GoNewMark;
    //按钮音效
    public ICSoundEFF Mod_SE_TabBt;

    //状态切换回调（选中未选中）
    public override void ToggleCheck(bool _IsSelect)
    {
        base.ToggleCheck(_IsSelect);

        // The sound plays on both selection and deselection.
        if (Mod_SE_TabBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_TabBt);
        }

        if (_IsSelect && m_ParentModule != null)
        {
            m_ParentModule.OnComponentCall(this, string.Empty, 0, 0, null);
        }
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {

        //回调消息类型2（改变“成就”按钮是否出现小红点提示）
        if (_HParam == 2)
        {
            if (GoNewMark != null)
            {
                // bool.Parse throws unless _Msg reads true or false.
                GoNewMark.SetActive(bool.Parse(_Msg));
            }
        }


        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}
