/*
 * Defines the lack-of-coins prompt: a no button that only plays its click sound, and a yes button
 * that plays it and then opens the coin store window. The module starts closed, passes child
 * component messages on to its parent window, and toggles MaskPlane with its open state.
 */
using UnityEngine;
using UnityEngine.UI;



public class BUILackCoinModNoBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_NormalBt;

    protected override void OnClick()
    {
        base.OnClick();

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
public class BUILackCoinModYesBtn : BUIBaseButtonComponent
{
    public ICSoundEFF Mod_SE_NormalBt;

    protected override void OnClick()
    { 
        base.OnClick();

        if (Mod_SE_NormalBt != null)
        { 
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
        // The store opens whether or not a sound is assigned.
        DTRoot.OPEN(EDTWindowType.EDL_MS_CoinStore);
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}
public class BUILackCoinModule : BUIBaseModule
{
    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);

        // The module is closed right after base initialisation, so the prompt shows only once
        // OpenUIModule is called.
        CloseUIModule();
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        // Component messages reach the parent window only when one is set.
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
        // The mask goes off before the base close and on before the base open.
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
