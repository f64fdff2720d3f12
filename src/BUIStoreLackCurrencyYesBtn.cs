using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends a parameterless call to the nearest BUIStoreGoodPopupModule. The popup module shown only
/// reacts to its close and receive buttons.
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
            m_ParentModule = GetComponentInParent<BUIStoreGoodPopupModule>();
        }

       m_ParentModule.OnComponentCall(this, string.Empty, 0, 0, null);

    }
}
