/*
 * Plays its click sound when one is assigned, then asks the parent module to start a fight by
 * sending the hctGohtFight component type. It ignores all component messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIHangarGoFightBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_NormalBt;

    protected override void OnClick()
    {
        base.OnClick();

        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        // No request is sent when the button has no parent module.
        if (m_ParentModule != null)
        {
            m_ParentModule.OnComponentCall(this, string.Empty, (int)UIHangarData.HangarComponentType.hctGohtFight);
        }
    }

    /// <summary>
    /// 组件回调
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
    }
}
