/*
 * Activity window whose lifecycle overrides only defer to the base window; its two button handlers
 * each play the normal button sound when it is assigned.
 */
using UnityEngine;
using System.Collections.Generic;
using NL.U3D.UI.WindowFram;

public class BUIActivityWindow : DeskTop
{
	public ICSoundEFF Mod_SE_NormalBtn;

    protected override IEnumerator<int> Init()
    {
        return base.Init();
    }
    public override void InitAllUIModule()
    {
        base.InitAllUIModule();

    }
    public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnUIModuleCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    public void OpenMain() {
		if(Mod_SE_NormalBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
		}
		DTRoot.OPEN (EDTWindowType.EDT_MS_Main);
	}

	public void OpenMulitGift() {
		if(Mod_SE_NormalBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
		}
		// Shows the multi-gift view with argument 0 through the root desktop instead of opening a
		// window type.
		DTRoot.ROOT.ShowMultiGift (0);
	}

}
