using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Identifies the event a guide node handles; EventID is the key used in every handler dictionary.
/// </summary>
[Serializable()]
public class BEventData
{
    /// <summary>
    /// 事件类型
    /// 点击类型
    /// 对话类型
    /// </summary>
    public BEventType EventType;

    /// <summary>
    /// 事件ID
    /// </summary>
    public int EventID;
}

/// <summary>
/// 引导节点基类
/// </summary>
public class BBaseGuideNode : MonoBehaviour,IPointerDownHandler {
    /// <summary>
    /// 事件处理数据
    /// </summary>
    public BEventData EventData;

    /// <summary>
    /// 是否已经注册
    /// </summary>
    public bool IsRegister;

    /// <summary>
    /// Called by the event center with the finish callback once the event is active.
    /// </summary>
    public virtual void EventHandle(BEventFinishedCallBack _CallBack) { }

    public virtual void OnEventFinished() { }

    /// <summary>
    /// Called with the step data when that step becomes current and has a bound node.
    /// </summary>
    public virtual void DoEventBehavior(BEventBehaviorManager.SetData _GuideData) { }

	/// <summary>
	/// Raises the pointer down event.
	/// </summary>
	/// <param name="eventData">Event data.</param>
    public virtual void OnPointerDown(PointerEventData eventData)
    {
    }
}
