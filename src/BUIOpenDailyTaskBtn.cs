/*
 * Daily-task tab button. On selection it tells its parent module, and a message with HParam 1
 * shows or hides its red dot from _Msg parsed as a bool.
 */
using UnityEngine;

/// <summary>
/// 类名：每日任务总控件按钮
/// </summary>
public class BUIOpenDailyTaskBtn : BUIBaseToggleComponet
{

    public GameObject GoNewMark;
    public ICSoundEFF Mod_SE_TabBt;
    //状态切换
    public override void ToggleCheck(bool _IsSelect)
    {
        base.ToggleCheck(_IsSelect);

        // The sound plays on both selection and deselection.
        if (Mod_SE_TabBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_TabBt);
        }

        // Only selection notifies the parent; deselecting sends nothing.
        if (_IsSelect && m_ParentModule != null)
        {
            m_ParentModule.OnComponentCall(this, string.Empty, 0, 0, null);
        }
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {

        //回调消息类型1（改变“今日任务”按钮出现小红点提示）
        if (_HParam == 1)
        {
            if (GoNewMark != null)
            {
                GoNewMark.SetActive(bool.Parse(_Msg));
            }
        }

        
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}
