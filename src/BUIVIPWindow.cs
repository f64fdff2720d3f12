using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Runs the VIP window. During Init it finds its four modules once, initializes each with this
/// window as parent, and gives the VIP info module the full VIP message list. Modules report upward
/// through OnUIModuleCall, where the code is cast to VIPMsgType and routed to the lack-diamond,
/// popup tip or VIP level module before the base handling runs. Each time the window is enabled it
/// refreshes the level display and the gift states. The return button opens the main window.
/// </summary>
public class BUIVIPWindow : NL.U3D.UI.WindowFram.DeskTop
{
    public Button ReturnBtn;
    public ICSoundEFF Mod_SE_ReturnBtn;

    private BUIShowVIPLevelModule mVIPLevelMod;
    private BUIVIPInformMod mVIPInformMod;
    private BUIPopupTipModule mPopupTipMod;
    private BUILackDiamModule mLackDiamMod;

    void Awake()
    {
    }

    public void OnEnable()
    {
        // These calls are skipped while the modules have not yet been found by InitAllUIModule.
        if (mVIPLevelMod != null)
        {
            mVIPLevelMod.CallUIModuleDo(string.Empty, 301);
        }

        if (mVIPInformMod != null)
        {
            mVIPInformMod.RefreshVIPInformItem();
        }
    }

    protected override IEnumerator<int> Init()
    {
        InitAllUIModule();
        return base.Init();
    }

    public override void InitAllUIModule()
    {
        base.InitAllUIModule();
        mVIPLevelMod = this.GetModuleByType<BUIShowVIPLevelModule>();
        mVIPInformMod = this.GetModuleByType<BUIVIPInformMod>();
        mPopupTipMod = this.GetModuleByType<BUIPopupTipModule>();
        mLackDiamMod = this.GetModuleByType<BUILackDiamModule>();
        if (mVIPLevelMod != null)
        {
            mVIPLevelMod.InitBaseMoudle(this);
            mVIPLevelMod.CallUIModuleDo(string.Empty, 301);
        }
        if (mVIPInformMod != null)
        {
            // The list is converted to an array to fit the object[] data parameter. The module
            // then checks each entry for IFVipMsg.
            mVIPInformMod.InitBaseMoudle(this, BBase.VipCenter.VipMsg.GetVipMsgList().ToArray());
        }
        if (mPopupTipMod != null)
        {
            mPopupTipMod.InitBaseMoudle(this);
        }
        if (mLackDiamMod != null)
        {
            mLackDiamMod.InitBaseMoudle(this);
        }
    }

    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data = null)
    {
        // Codes that do not match any case go only to the base handling.
        switch ((UIVIPData.VIPMsgType)_HParam)
        {
            case UIVIPData.VIPMsgType.vmtLackDiamModOpen:
                if (mLackDiamMod != null)
                {
                    mLackDiamMod.CallUIModuleDo(string.Empty, 101);
                }
                break;
            case UIVIPData.VIPMsgType.vmtPopupTipModOpen:
                if (mPopupTipMod != null)
                {
                    // Passes on the text an item reported, for example the message for a VIP level
                    // that is too low.
                    mPopupTipMod.CallUIModuleDo(_Msg, 201);
                }
                break;
            case UIVIPData.VIPMsgType.vmtUpShowMsg:
                if (mVIPLevelMod != null)
                {
                    mVIPLevelMod.CallModuleDo(string.Empty, 301);
                }
                break;
        }
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    public void OnClickReturn()
    {
        if (Mod_SE_ReturnBtn != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_ReturnBtn);
        }
        DTRoot.OPEN(EDTWindowType.EDT_MS_Main);
    }
}
