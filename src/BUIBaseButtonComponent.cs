/*
 * Routes clicks on the required Button to the virtual OnClick, which subclasses override.
 * GuideEventClick calls the same handler from code without a real click.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class BUIBaseButtonComponent : BUIBaseComponent
{
    protected Button m_Button;

    // Use this for initialization
    void Awake()
    {
        // Looks up the Button only when none is set yet, and registers the click listener once in
        // Awake.
        if (m_Button == null)
        {
            m_Button = GetComponent<Button>();
        }
        if (m_Button != null)
        {
            m_Button.onClick.AddListener(OnClick);
        }
    }

    protected virtual void OnClick()
    {
    }

    /// <summary>
    /// 新手引导按钮点击
    /// </summary>
    public virtual void GuideEventClick()
    { 
        // Runs the same path as a real click.
        OnClick();
    }
}
