/*
 * Popup module that the parent window opens and closes with map messages; opening stores the level
 * from _LParam, and closing disables the mask and resets that level. Child buttons report through
 * OnComponentCall, where message 202 closes the module before the message is passed on to the
 * parent window. OnClickYesBtn closes the popup and opens the store window through DTRoot, while
 * OnClickNoBtn only closes it.
 */
using UnityEngine;
using DG.Tweening;
using NL.U3D.UI.WindowFram;

//------------------------------摘要----------------------------
//  文件名：BUIMapLackMopupTicketMod
//  时间：2015.9.16
//------------------------------------------------------------

public class BUIMapLackMopupTicketMod : BUIBaseModule
{
    /// <summary>
    /// Set from _LParam on open and reset to 0 on close.
    /// </summary>
    private int mSelectLevel;

    protected override void Awake()
    {
        base.Awake();
    }

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        UIMapData.MapMsgType MsgType = (UIMapData.MapMsgType)_HParam;
        switch (MsgType)
        {
            case UIMapData.MapMsgType.mmtLackMopupTicketModClose:
                CloseUIModule();
                break;

            case UIMapData.MapMsgType.mmtLackMopupTicketModOpen:
                OpenUIModule();
                mSelectLevel = _LParam;
                break;

            default:
                break;
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        // Message 202, which both button components send, closes the module; the message still
        // reaches the parent window.
        if (_HParam == 202)
        {
            CloseUIModule();
        }
        

        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    /// <summary>
    /// Starts hidden until an open message arrives.
    /// </summary>
    protected void Start()
    {
        CloseUIModule();
    }

    public override void CloseUIModule()
    {
        if (MaskPlane != null)
        {
            MaskPlane.enabled = false;
        }

        mSelectLevel = 0;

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

    public void OnClickYesBtn()
    {
        // Closes first, then opens the store window.
        CloseUIModule();
        DTRoot.OPEN(EDTWindowType.EDT_MS_Store);
        
    }

    public void OnClickNoBtn()
    {
        CloseUIModule();
    }
}
