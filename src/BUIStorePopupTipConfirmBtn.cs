using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sends a parameterless call to the nearest BUIStorePopupTipModule, the tip it sits on.
/// </summary>
public class BUIStorePopupTipConfirmBtn : BUIBaseButtonComponent
{

    public BUIStorePopupTipConfirmBtn()
    {
    }

    protected override void OnClick()
    {
        base.OnClick();

        if (m_ParentModule == null)
        {
            m_ParentModule = GetComponentInParent<BUIStorePopupTipModule>();
        }

        m_ParentModule.OnComponentCall(this, string.Empty, 0, 0, null);

    }
}
