/*
 * Tip popup that starts hidden, opens with the message text when called with code 1, and closes on
 * code 2 from the window or from its confirm button. Opening and closing also switch raycast
 * blocking on the Image of the parent object. As a result, the mask behind the popup swallows
 * clicks only while the popup is shown.
 */
using UIHangarData;
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;
using NL;

/// <summary>
/// 通用弹出信息界面
/// </summary>
public class BUIFailPopupTipMod : BUIBaseModule
{
    public Text TipTex;

    private Image m_MaskPlane;
    public Image MaskPlane
    {
        get
        {
            // Looked up lazily and cached; stays null when there is no parent or the parent has no
            // Image.
            if (m_MaskPlane == null && transform.parent!=null)
            {
                m_MaskPlane = transform.parent.gameObject.GetComponent<Image>();
            }
            return m_MaskPlane;
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

    protected void Start()
    {
        // Hidden as soon as the scene starts, so the popup appears only after a code 1 call.
        CloseUIModule();
    }

	public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data = null)
	{
		base.InitBaseMoudle (_ParentWindow, _Data);
	}

	public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
		if(_HParam==1)
		{
           OpenUIModule();
           if (TipTex != null)
           {
               TipTex.text = _Msg;
           }
		}
		if(_HParam==2)
		{
			CloseUIModule();
		}
	}

	public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
	{
		base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
		if(_HParam == 2)
		{
			CloseUIModule();
		}
	}

	public override void CloseUIModule()
	{
        if (MaskPlane != null) MaskPlane.raycastTarget = false;
		base.CloseUIModule ();
	}

	public override void OpenUIModule()
	{
        if (MaskPlane != null) MaskPlane.raycastTarget = true;
        base.OpenUIModule();
	}
}
