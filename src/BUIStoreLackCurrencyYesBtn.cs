using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends a parameterless call to the nearest BUIStoreLackCurrencyModule, the prompt it sits on.
/// </summary>
public class BUIStoreLackCurrencyYesBtn : BUIBaseButtonComponent
{

    public BUIStoreLackCurrencyYesBtn()
    {
    }

    protected override void OnClick()
    {
        base.OnClick();

        if (m_ParentModule == null)
        {
            m_ParentModule = GetComponentInParent<BUIStoreLackCurrencyModule>();
        }

       m_ParentModule.OnComponentCall(this, string.Empty, 0, 0, null);

    }
}
