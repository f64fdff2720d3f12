/*
 * Receive button of the achievement popup: it reports its click to the enclosing
 * BUIAchievePopupPlane, which claims the task's gift and closes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class BuiAchievePopupReceiveButton : BUIBaseButtonComponent
{
    protected override void OnClick()
    {
        base.OnClick();
        if (m_ParentModule == null)
        {
            m_ParentModule = GetComponentInParent<BUIAchievePopupPlane>();
        }

        // The plane is searched for in the parents while it is unset; when none is found, the
        // click is ignored.
        if (m_ParentModule != null)
        {
            m_ParentModule.OnComponentCall(this, string.Empty, 0, 0, null);
        }
    }
}
