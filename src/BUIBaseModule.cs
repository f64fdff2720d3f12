using System.Collections.Generic;
using UnityEngine;
using NL.U3D.UI.WindowFram;
using UnityEngine.UI;

/// <summary>
/// Module base. It owns its child components, opens and closes itself and the mask on its parent,
/// and passes messages between components and the parent window.
/// </summary>
public class BUIBaseModule : MonoBehaviour
{

    [Header("BaseModule:")]
    public List<BUIBaseComponent> m_UIComponentList;

	protected Graphic m_UIGraphic;

	public Graphic UIGraphic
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

    protected Image mMaskPlane;

    public Image MaskPlane
    {
        get
        {
            // The mask is taken to be the Image on the direct parent. It is looked up lazily and
            // stays null without a parent.
            if (mMaskPlane == null && transform.parent != null)
            {
                mMaskPlane = transform.parent.gameObject.GetComponent<Image>();
            }
            return mMaskPlane;
        }
    }

    public WindowBehaviour m_ParentWindow;

    //是否开启动画
    public bool IsPlayAnim = false;
    //播放动画开启延迟
    public float OpenDelay;
    //播放动画隐藏延迟
    public float CloseDelay;

    /// <summary>
    /// 常规的awake 调用，初始化组件队列。
    /// </summary>
    protected virtual void Awake()
    {
        Init();
    }

    /// <summary>
    /// 初始化子组件列表。
    /// </summary>
    private void Init()
    {
        if (m_UIComponentList == null)
        {
            m_UIComponentList = new List<BUIBaseComponent>();
        }
        m_UIComponentList.Clear();
        // Includes inactive children, so components under hidden objects are still initialised.
        BUIBaseComponent[] tempComponentList = GetComponentsInChildren<BUIBaseComponent>(true);
        m_UIComponentList.AddRange(tempComponentList);
    }

    /// <summary>
    /// 初始化模块基类。
    /// </summary>
    /// <param name="_ParentWindow"> 父类窗口。</param>
    /// <param name="_Data">初始化数据。</param>
    public virtual void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data = null)
    {
        // Rebuilds the list only when it is empty. Components added after Awake are picked up only
        // if the list was empty.
        if (m_UIComponentList == null || m_UIComponentList.Count <= 0)
        {
            Init();
        }

        m_ParentWindow = _ParentWindow;

        // Passes the same data array to every child component.
        foreach (BUIBaseComponent uiComponent in m_UIComponentList)
        {
            uiComponent.OnInit(this, _Data);
        }
    }

    /// <summary>
    /// 初始化模块基类。
    /// </summary>
    /// <param name="_ParentWindow"> 父类窗口。</param>
    /// <param name="_Data">初始化数据。</param>
    public virtual void InitBaseMoudle(WindowBehaviour _ParentWindow, object _Data)
    {
        if (m_UIComponentList == null || m_UIComponentList.Count <= 0)
        {
            Init();
        }

        m_ParentWindow = _ParentWindow;

        foreach (BUIBaseComponent uiComponent in m_UIComponentList)
        {
            uiComponent.OnInit(this, _Data);
        }
    }

    /// <summary>
    /// 组件消息调用。
    /// </summary>
    /// <param name="_Who">哪个组件发出的？</param>
    /// <param name="_Msg">调用的消息。</param>
    /// <param name="_HParam">调用的消息的参数， 一般为预设的枚举索引， 高四位。</param>
    /// <param name="_LParam">调用的消息的参数， 一般为预设的枚举索引， 低四位。</param>
    /// <param name="_Data">调用的消息的参数， 一般为数据或数据对象。</param>
    public virtual void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam = 0, object[] _Data = null)
    {

    }

    /// <summary>
    /// 组件消息调用。
    /// </summary>
    /// <param name="_Who">哪个组件发出的？</param>
    /// <param name="_Msg">调用的消息。</param>
    /// <param name="_HParam">调用的消息的参数， 一般为预设的枚举索引， 高四位。</param>
    /// <param name="_LParam">调用的消息的参数， 一般为预设的枚举索引， 低四位。</param>
    /// <param name="_Data">调用的消息的参数， 一般为数据或数据对象。</param>
    public virtual void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object _Data)
    {

    }

    /// <summary>
    /// 模块消息调用。
    /// </summary>
    /// <param name="_Msg">调用的消息。</param>
    /// <param name="_HParam">调用的消息的参数， 一般为预设的枚举索引， 高四位。</param>
    /// <param name="_LParam">调用的消息的参数， 一般为预设的枚举索引， 低四位。</param>
    /// <param name="_Data">调用的消息的参数， 一般为数据或数据对象。</param>
    public virtual void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {

    }

    /// <summary>
    /// 模块消息调用。
    /// </summary>
    /// <param name="_Msg">调用的消息。</param>
    /// <param name="_HParam">调用的消息的参数， 一般为预设的枚举索引， 高四位。</param>
    /// <param name="_LParam">调用的消息的参数， 一般为预设的枚举索引， 低四位。</param>
    /// <param name="_Data">调用的消息的参数， 一般为数据或数据对象。</param>
    public virtual void CallModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object _Data = null)
    {

    }

    public T GetModuleWithType<T>() where T : BUIBaseModule
    {
        if (this is T)
        {
            return this as T;
        }
        return null;
    }

    /// <summary>
    /// 关闭模块。
    /// </summary>
    public virtual void CloseUIModule()
    {
        if (IsPlayAnim)
        {
            // Asks every child RequestAnim receiver to play its hide animation.
            // DontRequireReceiver avoids errors when none exist.
            BAnimRequester _req = new BAnimRequester(BAnimField.afOnHide);
            transform.BroadcastMessage("RequestAnim", _req, SendMessageOptions.DontRequireReceiver);
            float waitFrame = Mathf.Max(CloseDelay, _req.Duration);
            // The actual close waits the longer of CloseDelay and the hide animation duration, so the
            // hide animations can play while the object is still active.
            Invoke("DoClose", waitFrame);
        }
        else
        {
            DoClose();
        }
    }

    /// <summary>
    /// 执行关闭模块操作
    /// </summary>
    void DoClose()
    {
        // Hides the parent mask as well as the module, so the backdrop goes away with it.
        if (MaskPlane != null)
        {
            MaskPlane.enabled = false;
        }
        // A module under an inactive parent is not set inactive here.
        if (gameObject.activeInHierarchy)
        {
            gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// 打开模块
    /// </summary>
    public virtual void OpenUIModule()
    {
        if (IsPlayAnim)
        {
            // Opening waits OpenDelay seconds, but Invoke runs only while this behaviour's object
            // is active.
            Invoke("DoOpen", OpenDelay);
        }
        else
        {
            DoOpen();
        }
    }

    /// <summary>
    /// 执行打开模块
    /// </summary>
    void DoOpen()
    {
        // The mask is shown before the module is activated.
        if (MaskPlane != null)
        {
            MaskPlane.enabled = true;
        }
        if (!gameObject.activeInHierarchy)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 立即关闭模块
    /// </summary>
    public virtual void CloseModuleImmediate()
    {
        DoClose();
    }

    /// <summary>
    /// 立即打开模块
    /// </summary>
    public virtual void OpenModuleImmediate()
    {
        DoOpen();
    }

    /// <summary>
    /// 关闭模块本身的控制和背景遮蔽事件， 用于弹出窗口
    /// </summary>
	public virtual void CloseModuleControlAndMaskEvent()
    {
		if (UIGraphic != null)
        {
			UIGraphic.raycastTarget = false;
        }
		if (m_UIComponentList != null)
        {
			foreach (BUIBaseComponent com in m_UIComponentList)
            {
                if (com != null)
                {
					com.CloseComponentControlAndMaskEvent();
                }
            }
        }
    }

    /// <summary>
    /// 打开模块本身的控制和背景遮蔽事件， 用于弹出窗口
    /// </summary>
	public virtual void OpenModuleControlAndMaskEvent()
    {
		if (UIGraphic != null)
        {
			UIGraphic.raycastTarget = true;
        }
		if (m_UIComponentList != null)
        {
			foreach (BUIBaseComponent com in m_UIComponentList)
            {
				if (com != null)
                {
					com.OpenComponentControlAndMaskEvent();
                }
            }
        }
    }

    /// <summary>
    /// Returns the first child component of type T in list order, or null.
    /// </summary>
    public T GetComponentWithType<T>() where T : BUIBaseComponent
    {
        if (m_UIComponentList != null)
        {
            foreach (BUIBaseComponent com in m_UIComponentList)
            {
                if (com.GetComponentWithType<T>() != null)
                {
                    return com.GetComponentWithType<T>();
                }
            }
        }
        return null;
    }
}
