/*
 * Runs a popup tip that opens with code 2 and shows the message text, and closes with code 3. Code
 * 3 can come from the owning window or from a child component such as the confirm button. Opening
 * and closing also switch raycast blocking on the Image of the parent object, so input behind the
 * popup is caught only while it is open. Start closes the popup, so it begins hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUISettleUnlimtedPopupTipMod : BUIBaseModule
{
    public Text TipTex;
    private Image m_MaskPlane;

    public Image MaskPlane
    {
        get
        {
            // The lookup is cached once an Image is found. If there is no parent or no Image, the
            // lookup runs again on every access and returns null.
            if (this.m_MaskPlane == null)
            {
                if (this.transform.parent != null)
                {
                    this.m_MaskPlane = this.transform.parent.gameObject.GetComponent<Image>();
                }
            }
            return this.m_MaskPlane;
        }
    }

    protected override void Awake()
    {
        base.Awake();
    }

	protected void Start()
    {
        // Closing in Start also turns the mask's raycast target off, so the hidden popup does not
        // block input.
        CloseUIModule();
    }

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data = null)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }

    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        if (_HParam == 2)//show pop
        {
            // The module opens first and the text is set afterwards. If TipTex is missing, the
            // popup opens with its old text.
            OpenUIModule();
            if (TipTex != null)
            {
                TipTex.text = _Msg;
            }
        }

        if (_HParam == 3)//close
        {
            CloseUIModule();
        }
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data = null)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);

        if(_HParam == 3)//close
        {
            CloseUIModule();
        }
    }

    public override void CloseUIModule()
    {
        if (MaskPlane != null)
        {
            // The mask stops catching clicks before the base close runs.
            MaskPlane.raycastTarget = false; 
        }

        base.CloseUIModule();
    }

    public override void OpenUIModule()
    {
        if (MaskPlane != null)
        {
            // The mask starts catching clicks before the base open runs.
            MaskPlane.raycastTarget = true;
        }

        base.OpenUIModule();
    }
}
