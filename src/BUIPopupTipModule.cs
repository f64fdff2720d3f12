/*
 * A tip popup that hides itself after init. It opens or closes on VIP message codes in _HParam,
 * and when opening it shows _Msg as the tip text. A component call with 202, sent by the confirm
 * button, closes it, and every component call is forwarded to the parent window. The open and
 * close overrides switch the mask's raycast blocking first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;




public class BUIPopupTipModule : BUIBaseModule
{
	public Text TipTex;
	public	BUIPopupTipModule()
	{
	}

	protected override void Awake()
	{
		base.Awake();
	}

	public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data = null)
	{
		base.InitBaseMoudle(_ParentWindow, _Data);
		// Starts hidden, so the tip appears only after an open message.
		CloseUIModule();
	}

	public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
	{
		base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
		switch ((UIVIPData.VIPMsgType)_HParam)
		{
		case UIVIPData.VIPMsgType.vmtPopupTipModClose:
			CloseUIModule();
			break;
		case UIVIPData.VIPMsgType.vmtPopupTipModOpen:
			OpenUIModule();
			// The text is written right after OpenUIModule, even when activation is delayed by
			// OpenDelay. The message string carries the tip text here.
			if (TipTex != null)
			{
				TipTex.text = _Msg;
			}
			break;
		}
	}

	public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
		// 202 is the code the confirm button sends, so confirming closes the tip.
		if (_HParam == 202)
		{
			CloseUIModule();
		}
		// Forwarding happens after any close, so the window sees the call either way.
		if (m_ParentWindow != null)
		{
			m_ParentWindow.OnUIModuleCall(this, _Msg, _HParam, _LParam, _Data);
		}
	}

	protected void	Start()
	{
	}

	public override void	CloseUIModule()
	{
		if (MaskPlane != null)
		{
			// Stops the mask from catching clicks at once, even while a delayed close is pending.
			MaskPlane.raycastTarget = false;
		}
		base.CloseUIModule();
	}

	public override void	OpenUIModule()
	{
		if (MaskPlane != null)
		{
			// Restores click blocking on the mask before the possibly delayed base open.
			MaskPlane.raycastTarget = true;
		}
		base.OpenUIModule();
	}
}
