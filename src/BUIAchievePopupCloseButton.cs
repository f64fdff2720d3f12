/*
 * Close button of the achievement popup: on click it finds the enclosing BUIAchievePopupPlane if
 * needed and reports itself, which closes that plane.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using DG.Tweening;

public class BUIAchievePopupCloseButton : BUIBaseButtonComponent
{
    protected override void OnClick()
    {
        base.OnClick();
        if (m_ParentModule == null)
        {
            m_ParentModule = GetComponentInParent<BUIAchievePopupPlane>();
        }
        m_ParentModule.OnComponentCall(this, string.Empty, 0, 0, null);
    }
}
