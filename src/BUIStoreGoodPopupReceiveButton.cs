/*
 * Forwards a click to the nearest BUIStoreGoodPopupModule, which recognises this sender type and
 * confirms the purchase with the current count.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIStoreGoodPopupReceiveButton : BUIBaseButtonComponent
{

    public BUIStoreGoodPopupReceiveButton()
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
