/*
 * Defines the lack-of-chips prompt: a confirm button that plays its assigned click sound, and a
 * module that starts closed, passes child component messages on to its parent window, and toggles
 * MaskPlane as it opens and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUILackChipModConfirmBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_NormalBt;

    protected override void OnClick()
    {
        base.OnClick();

        // The sound plays only when one is assigned in the inspector.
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
public class BUILackChipModule : BUIBaseModule
{
    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // The module is closed straight after base initialisation, so the prompt stays hidden
        // until it is opened.
        CloseUIModule();
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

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
        // MaskPlane is disabled before the base close and enabled before the base open.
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
