/*
 * Base for UI parts owned by a BUIBaseModule. OnInit stores the parent module, which components
 * later call back through. It also offers empty virtual message hooks, show and hide helpers, and
 * switches raycast blocking on its own Graphic. Modules call OnInit and the raycast switches on
 * each component they collect.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIBaseComponent : MonoBehaviour 
{
    public BUIBaseModule m_ParentModule;

    protected Graphic m_UIGraphic;

    /// <summary>
    /// The lookup is cached, but while no Graphic is found each access calls GetComponent again,
    /// and the property returns null.
    /// </summary>
    protected Graphic UIGraphic
    {
        get 
        {
            if (m_UIGraphic == null)
            {
                m_UIGraphic = GetComponent<Graphic>();
            }
            return m_UIGraphic;
        }
    }

    public virtual void OnInit(BUIBaseModule _ParentModule, object[] _Data)
    {
        m_ParentModule = _ParentModule;
    }

    public virtual void OnInit(BUIBaseModule _ParentModule, object _Data)
    {
        m_ParentModule = _ParentModule;
    }

    public virtual void RefreshComponentData(object[] _Data)
    {

    }

    /// <summary>
    /// Returns this component when it is T or a subclass of T, otherwise null. The module uses this
    /// to search its component list.
    /// </summary>
    public T GetComponentWithType<T>() where T : BUIBaseComponent
    {
        if (this is T)
        {
            return this as T;
        }
        return null;
    }

    public virtual void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {

    }

    public virtual void CallComponentDo(string _Msg, int _HParam, int _LParam, object _Data)
    { 
    
    }

    /// <summary>
    /// Uses activeInHierarchy, so under an inactive parent this does nothing even when the object
    /// itself is active.
    /// </summary>
    public void CloseComponent()
    {
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Under an inactive parent, SetActive(true) runs but the object still stays hidden.
    /// </summary>
    public void OpenComponent()
    {
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 关闭组件本身的控制和背景遮蔽事件， 用于弹出窗口
    /// </summary>
    public void CloseComponentControlAndMaskEvent()
    {
        if (UIGraphic != null)
        {
            // With raycastTarget off, this Graphic no longer catches pointer events, so clicks
            // reach what lies beneath it.
            UIGraphic.raycastTarget = false;
        }
    }

    /// <summary>
    /// 打开组件本身的控制和背景遮蔽事件，用于弹出窗口
    /// </summary>
    public void OpenComponentControlAndMaskEvent()
    {
        if (UIGraphic != null)
        {
            UIGraphic.raycastTarget = true;
        }
    }
}
