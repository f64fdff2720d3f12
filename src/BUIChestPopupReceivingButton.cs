/*
 * Receive button of the chest content popup: it reports its click to the enclosing
 * BUIChestContentShowModule, which then marks the chest received.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class BUIChestPopupReceivingButton : BUIBaseButtonComponent
{
    protected override void OnClick()
    {
        base.OnClick();
        if (m_ParentModule == null)
        {
            m_ParentModule = GetComponentInParent<BUIChestContentShowModule>();
        }
       m_ParentModule.OnComponentCall(this, string.Empty, 0, 0, null);
    }
}
