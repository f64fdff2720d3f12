/*
 * Desktop window with button handlers for leaving, restarting or upgrading after a level. Leaving
 * calls BGCenter.Exit and may choose the next window through BBase.MY.DefaultWindow. Restarting
 * resets the game and closes this window. The upgrade button starts a purchase whose result comes
 * back in SellBack, which then runs the ultra enhancement and shows the outcome.
 */
using NL.U3D.UI.WindowFram;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UIHangarData;
using System.Collections;

public class DTFail : DeskTop {

	public Text UltraEnhanceDiamCostTex;

    public ICSoundEFF Mod_SE_Click;

    public ICSoundEFF Mod_SE_Return;

    private void OnEnable()
    {
       
    }
    
    protected override IEnumerator<int> Init()
    {
        InitAllUIModule();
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

    public void OnJumpHangarWindow()
    {
        BGCenter.Exit();
        BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Hangar;

        if (Mod_SE_Click != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
		}
    }

	public void OnUltraEnhanceFighter()
	{
        if (Mod_SE_Click != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
		}
        BMyFighter tmpF = BBase.MY.NowMyRole.NowFighter;
		// The cost comes from the current fighter; nothing is enhanced here, only after the
		// purchase succeeds.
		PayDataSI tmpPData = PayDataSI.EnhanceData(tmpF.UltraEnhanceRMBCost, new CALLBACK_OnGetItem(this.SellBack));
		BBase.MY.Buy(tmpPData);
	}
    /// <summary>
    /// 关卡重玩
    /// </summary>
	public void OnRestartBt()
	{
        BGCenter.GameReset();

        if (Mod_SE_Click != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Click);
        }
        CloseWindow();
	}
    /// <summary>
    /// 关卡结束,回到相关界面，
    /// </summary>
	public void OnReturnBt()
	{
        // Only the hang-up level mode redirects to the Ligeance window; other modes keep the
        // current default.
        if (BGCenter.CENTER.GModeState == GameModeType.gmtHangUpLevel)
        {
            BBase.MY.DefaultWindow = EDTWindowType.EDT_MS_Ligeance;
        }
        BGCenter.Exit();

        if (Mod_SE_Return != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_Return);
        }
	}

	private void SellBack(PayData _Data, bool _IsSellOK, string _Msg)
	{
		if (_IsSellOK)
		{
			// A failed purchase does nothing. After a successful one, a data error only logs a
			// warning, and result types not listed show nothing.
			BuyResultType tmpResult = BBase.MY.UpgradeCenter.UltraEnhanceFighter(BBase.MY.NowMyRole.NowFighter.PlaneID);
			switch (tmpResult)
			{
			case BuyResultType.brtDataError:
				Debug.LogWarning("DataError");
				break;
			case BuyResultType.brtNoEnoughDiam:
				DTRoot.ROOT.ShowMessage("钻石不足");
				break;
			case BuyResultType.brtSuccess:
				DTRoot.ROOT.ShowMessage("强化成功");
				break;
			}
		}
	}

	private void SellBack(bool _IsSellOK, BDItemGroup _ig)
	{
	}
}
