/*
 * Keeps a state record for every configured guide event and the guide node registered for each
 * event ID. Records are built from EventInfo on first use and start asleep. MakeEventActive makes
 * them active, and UpEventInfos marks them finished whenever BBase.MY.CheckEventState says so.
 * Activation alone runs nothing. ResgisterEventHandle calls EventHandle, passing OnEventFinshed,
 * on the handler of each active event not yet registered. OnEventFinshed reports completion to
 * BBase.MY and refreshes the states.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 引导事件中心
/// </summary>
public class BEventCenter : MonoBehaviour {
    /// <summary>
    /// 当前所有事件
    /// </summary>
    public BEventInfo EventInfo;
    /// <summary>
    /// 当前已注册的所有事件
    /// </summary>
    public Dictionary<int, BBaseGuideNode> EventHandleDic;
    /// <summary>
    /// 当前所有待触发的事件
    /// </summary>
    public Dictionary<int, EventDataInfo> EventInfoDic;

    /// <summary>
    /// 更新当前已完成事件
    /// </summary>
    public void UpEventInfos()
    {
        // Only ever moves states to finished, never back; completion status for each event ID
        // comes from BBase.MY.
        foreach (var val in EventInfoDic.Values)
        {
            if(BBase.MY.CheckEventState(val.EventID))
            {
                val.State = BEventState.besFinished;
            }
        }
    }
    /// <summary>
    /// 初始化事件中心
    /// </summary>
    void InitEventCenter()
    {
        if (EventInfoDic == null)
        {
            EventInfoDic = new Dictionary<int, EventDataInfo>();
        }
        // Runs only when the record count differs from EventInfo; IDs already present keep their
        // record and state, and a repeated ID keeps its first row.
        if (EventInfo != null && EventInfoDic.Count != EventInfo.Count)
        {
            for (int i = 0; i < EventInfo.Count; i++)
            {
                IFEventInfo fe = EventInfo[i];
                if (fe != null)
                {
                    if (!EventInfoDic.ContainsKey(fe.ID))
                    {
                        var info = new EventDataInfo();
                        info.EventID = fe.ID;

                        info.EventType = (BEventType)fe.EventType;
                        info.ActiveType = (BEventActiveType)fe.EventActiveType;
                        info.Desc = fe.Desc;
                        info.SoundRes = fe.SoundRes;
                        info.CharacterRes = fe.CharacterRes;
                        info.NextEventID = fe.NextEventID;

                        // Every new record starts asleep until MakeEventActive wakes it.
                        info.State = BEventState.besSleep;
                        EventInfoDic.Add(info.EventID, info);
                    }
                }
            }
        }
    } 
    /// <summary>
	/// 注册事件处理
	/// </summary>
	/// <param name="_Handle"></param>
	public void ResgisterEventHandle(BBaseGuideNode _Handle)
	{
        if (EventInfoDic == null || EventInfoDic.Count <= 0)
        {
            InitEventCenter();
        }
        UpEventInfos();
        if (EventHandleDic == null)
        {
            EventHandleDic = new Dictionary<int, BBaseGuideNode>();
        }

	    // A different instance for the same event ID replaces the stored one; registering the same
	    // instance again changes nothing.
	    if(!EventHandleDic.ContainsKey(_Handle.EventData.EventID))
        {
            EventHandleDic.Add(_Handle.EventData.EventID, _Handle);
        }
        else if (_Handle.GetInstanceID() != EventHandleDic[_Handle.EventData.EventID].GetInstanceID())
        {
            EventHandleDic[_Handle.EventData.EventID] = _Handle;
        }

        /*检验当前处理事件是否满足条件，否则继续等待检测*/
        foreach (var val in EventInfoDic.Values)
        {
            // Dispatches for every active event, not only the one just registered, so a node
            // registered before its event was activated starts on a later registration call; a
            // node whose IsRegister is set is skipped.
            if (val.State == BEventState.besActive)
	        {
                if (EventHandleDic.ContainsKey(val.EventID) && EventHandleDic[val.EventID] != null
                    && !EventHandleDic[val.EventID].IsRegister)
                {
                    EventHandleDic[val.EventID].EventHandle(new BEventFinishedCallBack(this.OnEventFinshed));
                }
	        }
        }
	}

    public void UnResgisterEventHandle(BBaseGuideNode _Handle)
    {
        // Removes the entry only when it is this very instance, so a replacement registered
        // afterwards is kept.
        if (EventHandleDic != null && EventHandleDic.ContainsKey(_Handle.EventData.EventID)
            && EventHandleDic[_Handle.EventData.EventID].GetInstanceID() == _Handle.GetInstanceID())
        {
            EventHandleDic.Remove(_Handle.EventData.EventID);
        }
    }

    public void OnEventFinshed(BEventData _Data)
    {
        if (_Data != null)
        {
            // Only IDs known to the center are reported to BBase.MY, but the states are refreshed
            // either way.
            if (EventInfoDic.ContainsKey(_Data.EventID))
	        {
                BBase.MY.OnEventFinshed(_Data.EventID);
	        }
            
            /*被调用处理函数需要重新更新信息*/
            UpEventInfos();
        }
    }

    public void MakeEventActive(int _EventID)
    {
        if (EventInfoDic == null || EventInfoDic.Count <= 0)
        {
            InitEventCenter();
        }
        UpEventInfos();
        // Only a sleeping event can be activated; active or finished events stay as they are, and
        // unknown IDs are ignored.
        if (EventInfoDic.ContainsKey(_EventID) && EventInfoDic[_EventID].State == BEventState.besSleep)
        {
            EventInfoDic[_EventID].State = BEventState.besActive;
        }
    }
}
