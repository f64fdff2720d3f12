/*
 * Popup that shows a text from the parent window and handles its confirm button according to the
 * message type that opened it. CallUIModuleDo opens the popup for three types, copies _Msg into
 * TipTex and stores the level, and it records the message type on every call. OnClickConfirmBtn
 * grants the level's drop items only when the popup was opened with mmtPopTipModMopupSuccessOpen,
 * then closes. CloseUIModule clears the level and the type, so a confirm after closing grants
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using NL.U3D.UI.WindowFram;


//------------------------------摘要----------------------------
//  文件名：BUIMapPopupTipMod
//  时间：2015.8.29
//------------------------------------------------------------

public class BUIMapPopupTipMod : BUIBaseModule
{
    public Text TipTex;
    /// <summary>
    /// Level from _LParam at open time; it is read by OnClickConfirmBtn and reset to 0 on close.
    /// </summary>
    private int mSelectLevel;
    /// <summary>
    /// Message type that last reached CallUIModuleDo; OnClickConfirmBtn uses it to decide whether
    /// to grant items.
    /// </summary>
    private UIMapData.MapMsgType CurMsgType;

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
            case UIMapData.MapMsgType.mmtPopTipModClose:
                CloseUIModule();
                break;

            // All three types open the popup the same way, differing only in the text passed in
            // _Msg.
            case UIMapData.MapMsgType.mmtPopTipModMopupNoConditionOpen:
            case UIMapData.MapMsgType.mmtPopTipModMopupSuccessOpen:
            case UIMapData.MapMsgType.mmtPopTipModFightNoConditionOpen:
                OpenUIModule();
                mSelectLevel = _LParam;
                if (TipTex != null)
                {
                    TipTex.text = _Msg;
                }
                break;

            default:
                break;
        }
        // Stored after the switch for any type. On a close message, CloseUIModule first sets
        // mmtNone and this line then stores mmtPopTipModClose, which OnClickConfirmBtn treats as
        // the default case.
        CurMsgType = MsgType;
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
        // Message 401 from a child closes the module; the message is forwarded to the parent
        // window either way.
        if (_HParam == 401)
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
        CurMsgType = UIMapData.MapMsgType.mmtNone;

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

    public void OnClickConfirmBtn()
    {
        BMLevel tmpLevel;
        switch (CurMsgType)
        {
            case UIMapData.MapMsgType.mmtPopTipModMopupNoConditionOpen:
            case UIMapData.MapMsgType.mmtPopTipModFightNoConditionOpen:
                // These two types only close the popup.
                break;

            case UIMapData.MapMsgType.mmtPopTipModMopupSuccessOpen:
                // Looks up the level stored at open time and adds each non-null item of its
                // ';'-separated drop string to the player.
                tmpLevel = BBase.MAP.GetLevelInfoById(mSelectLevel);
                if (tmpLevel != null)
                {
                    BDItemGroup tmpItemGroup = BDItemGroup.CreateFromStr(tmpLevel.drop, ';');
                    foreach (var item in tmpItemGroup.AsArry)
                    {
                        if (item == null)
                        {
                            continue;
                        }
                        BBase.MY.AddItem(item.ID, item.Count, 2);
                    }
                }
                break;
            default:
                break;
        }
        // Closing comes last because it clears mSelectLevel and CurMsgType, which the switch above
        // reads.
        CloseUIModule();
    }
}
