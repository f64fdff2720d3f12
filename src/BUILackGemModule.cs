/*
 * Defines the lack-of-gems prompt: no and yes buttons that each just add their assigned click
 * sound to the base click handling. The module starts closed, passes child component messages on
 * to its parent window, and toggles MaskPlane with its open state.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUILackGemModNoBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_NormalBt;

    protected override void OnClick()
    {
        base.OnClick();

        // No sound plays when none is assigned.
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
public class BUILackGemModYesBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_NormalBt;

    protected override void OnClick()
    {
        base.OnClick();

        // Unlike the coin prompt's yes button, this one does nothing beyond the base handling and
        // the sound.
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
public class BUILackGemModule : BUIBaseModule
{
    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // The module is closed right after base initialisation, so the prompt stays hidden until
        // it is opened.
        CloseUIModule();
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        // Messages go on to the parent window only when one is set.
        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }
    

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }

    protected void Start()
    {

    }

    public override void CloseUIModule()
    {
        // The mask is disabled before the base close and enabled before the base open.
        if (MaskPlane != null)
        {
            MaskPlane.enabled = false;
        }
        base.CloseUIModule();
    }

    public override void OpenUIModule()
    {
        if (MaskPlane != null)
        {
            MaskPlane.enabled = true;
        }
        base.OpenUIModule();
    }
}
