/*
 * A popup module that hides itself right after init. It opens or closes on VIP message codes
 * passed in _HParam, closes on a component call with 102, and forwards every component call to the
 * parent window. The open and close overrides switch the mask plane's raycast blocking before
 * running the base behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using NL.U3D.UI.WindowFram;


public class BUILackDiamModule : BUIBaseModule
{
	public	BUILackDiamModule()
	{
	}

	protected  override void Awake()
	{
		base.Awake();
	}

	public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data = null)
	{
		base.InitBaseMoudle(_ParentWindow, _Data);
		// Hiding right after init means the module only shows once it is opened.
		CloseUIModule();
	}

	public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
	{
		base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
		// _HParam is read as a VIPMsgType. Values other than the two handled ones are ignored.
		switch ((UIVIPData.VIPMsgType)_HParam)
		{
		case UIVIPData.VIPMsgType.vmtLackDiamModClose:
			CloseUIModule();
			break;
		case UIVIPData.VIPMsgType.vmtLackDiamModOpen:
			OpenUIModule();
			break;
		}
	}

	public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
		// A component call with 102 closes the module, and the call is still forwarded below.
		if (_HParam == 102)
		{
			CloseUIModule();
		}
		// Every component call reaches the parent window, including ones that just closed this
		// module.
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
		// The base close can delay the deactivation by Invoke when IsPlayAnim is set. Turning off
		// raycasts now lets clicks pass the mask during that wait.
		if (MaskPlane != null)
		{
			MaskPlane.raycastTarget = false;
		}
		base.CloseUIModule();
	}

	public override void	OpenUIModule()
	{
		if (MaskPlane != null)
		{
			// Raycasts come back at once, even when the base open delays activation by OpenDelay.
			MaskPlane.raycastTarget = true;
		}
		base.OpenUIModule();
	}
}
