/*
 * A button that plays its optional click sound and then notifies the parent module with an empty
 * message and zero parameters; the module recognises it by type and flips the chapter list's
 * visibility.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIMapShowChapterListBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_Click;
    public override void OnInit(BUIBaseModule _ParentModule,object[] _Data)
    {
        base.OnInit(_ParentModule,_Data);
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }

    protected override void OnClick()
    {
        base.OnClick();

        if (Mod_SE_Click != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
        }

        if (m_ParentModule != null)
        {
            m_ParentModule.OnComponentCall(this, string.Empty, 0, 0, null);
        }
    }
}
