//------------------------------摘要----------------------------
//  文件名：BUIMapConfirmMopupMod
//  时间：2015.8.26
//------------------------------------------------------------

using UnityEngine;
using DG.Tweening;
using NL.U3D.UI.WindowFram;

public class BUIMapConfirmMopupMod : BUIBaseModule
{
    /// <summary>
    /// Level taken from _LParam on the open message and reset to 0 by CloseUIModule.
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
            case UIMapData.MapMsgType.mmtConfirmMopupModClose:
                CloseUIModule();
                break;

            case UIMapData.MapMsgType.mmtConfirmMopupModOpen:
                OpenUIModule();
                // Stored after OpenUIModule; because CloseUIModule sets it to zero, the value
                // holds only while the popup is open.
                mSelectLevel = _LParam;
                break;

            default:
                break;
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        // Message 302 from a child closes the module, and the message still goes to the parent
        // window.
        if (_HParam == 302)
        {
            CloseUIModule();
        }


        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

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
        // Spends one of item 106. On success the parent gets message 403 with the success text and
        // then message 106, and both carry the selected level.
        if (BBase.MY.UseItem(106, 1))
        {
            m_ParentWindow.OnUIModuleCall(this, "扫荡成功，按“确认”领取奖励", 403, mSelectLevel, null);
            m_ParentWindow.OnUIModuleCall(this, string.Empty, 106, mSelectLevel, null);
        }
        else
        {
            // If the item cannot be spent, the parent gets message 201 with the level instead.
            m_ParentWindow.OnUIModuleCall(this, string.Empty, 201, mSelectLevel, null);
        }

        // Closing comes last because it resets mSelectLevel, which the messages above still read.
        CloseUIModule();

    }

    public void OnClickNoBtn()
    {
        CloseUIModule();
    }

}
