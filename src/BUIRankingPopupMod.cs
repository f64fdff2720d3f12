/*
 * A popup that starts closed at init and opens with its text set to the message string whenever an
 * rmtPoptip message arrives, whether from the window or from a component. The confirm button plays
 * an optional sound and closes it. Opening and closing switch raycastTarget on MaskPlane, so the
 * mask takes input only while the popup is shown.
 */
using NL.U3D.UI.WindowFram;
using UnityEngine.UI;

public class BUIRankingPopupMod : BUIBaseModule
{
	public Button OnConfirmBtn;

	public Text DescriptionTx;

	public ICSoundEFF Mod_SE_NormalBtn;

	protected override void Awake()
	{
		base.Awake();
	}

	protected void Start()
	{
	}

	public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
	{
		base.InitBaseMoudle(_ParentWindow, _Data);
		CloseUIModule();
	}

	public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
		UIRankingData.RankMsgType rankMsgType = (UIRankingData.RankMsgType)_HParam;
		UIRankingData.RankMsgType rankMsgType2 = rankMsgType;
		if (rankMsgType2 == UIRankingData.RankMsgType.rmtPoptip)
		{
			if (null != DescriptionTx)
			{
				DescriptionTx.text = _Msg;
			}
			OpenUIModule();
		}
	}

	public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
		UIRankingData.RankMsgType rankMsgType = (UIRankingData.RankMsgType)_HParam;
		UIRankingData.RankMsgType rankMsgType2 = rankMsgType;
		if (rankMsgType2 == UIRankingData.RankMsgType.rmtPoptip)
		{
			if (null != DescriptionTx)
			{
				DescriptionTx.text = _Msg;
			}
			OpenUIModule();
		}
	}

	public void OnClickConfirm()
	{
		if (Mod_SE_NormalBtn != null)
		{
			ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBtn);
		}
		CloseUIModule();
	}

	public override void CloseUIModule()
	{
		if (null != MaskPlane)
		{
			((Graphic)MaskPlane).raycastTarget = false;
		}
		base.CloseUIModule();
	}

	public override void OpenUIModule()
	{
		if (null != MaskPlane)
		{
			((Graphic)MaskPlane).raycastTarget = true;
		}
		base.OpenUIModule();
	}
}
