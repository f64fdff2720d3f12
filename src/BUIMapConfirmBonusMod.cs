//------------------------------摘要----------------------------
//  文件名：BUIMapConfirmBonusMod
//  时间：2015.8.26
//------------------------------------------------------------

using UnityEngine;
using DG.Tweening;
using NL.U3D.UI.WindowFram;

/// <summary>
/// Confirmation popup for entering a bonus level; map messages from the parent window open and
/// close it, and child messages are passed back up.
/// </summary>
public class BUIMapConfirmBonusMod : BUIBaseModule
{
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
        // _HParam carries the map message type; only the two confirm-bonus values act, and any
        // other value is ignored.
        UIMapData.MapMsgType MsgType = (UIMapData.MapMsgType)_HParam;
        switch (MsgType)
        {
            case UIMapData.MapMsgType.mmtConfirmBonusLevelModClose:
                CloseUIModule();
                break;

            case UIMapData.MapMsgType.mmtConfirmBonusLevelModOpen:
                OpenUIModule();
                break;

            default:
                break;
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        // Message 502 from a child closes the module, and the message is still forwarded to the
        // parent window afterwards.
        if (_HParam == 502)
        {
            CloseUIModule();
        }


        if (m_ParentWindow != null)
        {
            m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
        }
    }

    /// <summary>
    /// Starts hidden, so the popup appears only after an open message.
    /// </summary>
    protected void Start()
    {
        CloseUIModule();
    }

    public override void CloseUIModule()
    {
        // MaskPlane is enabled only while the module is open.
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

    public void OnClickYesBtn()
    {
        // Looks up the next bonus level as the player's BonusLevel plus one; for example,
        // BonusLevel 3 looks up bonus level 4.
        BMBonusLevel tmpLevel = BBase.MAP.GetBonusLevelById(BBase.MY.MyMap.BonusLevel + 1);
        if (tmpLevel != null)
        {
            // Sets CurrentLeve to that bonus level's mapping level before the bonus-level scene is
            // loaded.
            BBase.MAP.CurrentLeve = tmpLevel.mappinglevel;

            BAScense.Load(BAScense.ScenseType.stBonusLevel, null);
        }


        // The popup closes whether or not a bonus level was found.
        CloseUIModule();
    }

    public void OnClickNoBtn()
    {
        CloseUIModule();
    }

}
