/*
 * Builds, on Start, one EventSetData per event ID from the StepInfo rows, each holding that
 * event's steps in row order, and keeps the guide node handling each event in HandleDic.
 * AddMappingNode attaches a scene BEventMappingNode to the matching step. If that step is the
 * current one and a handler exists, it calls the handler's DoEventBehavior with the step.
 * OnEventStepFinished advances the event's CurStep. It then drives the next step the same way or,
 * past the last step, calls the handler's OnEventFinished. A handler stored through BeginEvent is
 * needed before anything is triggered.
 */
using System.Collections.Generic;
using UnityEngine;
using NL;

/// <summary>
/// 引导事件行为管理器
/// </summary>
public class BEventBehaviorManager : MonoBehaviour {

    /// <summary>
    /// Runtime state of one guide event: its ordered steps and a cursor into them.
    /// </summary>
    [System.Serializable]
    public class EventSetData
    {
        public BEventType Type;
        public int EventID;
        /// <summary>
        /// Position in EventList, not a Step value; starts at 0 and grows by one on each
        /// OnEventStepFinished call for this event.
        /// </summary>
        public int CurStep;
        public List<SetData> EventList;
        
    }

    /// <summary>
    /// One step of an event: its conversation texts and the scene node that acts it out, once one
    /// has registered.
    /// </summary>
    [System.Serializable]
    public class SetData
    {
        public int Step;
        public List<string> Conversations;
        /// <summary>
        /// Read cursor for Conversation; it is never reset, so each SetData instance hands out its
        /// texts only once.
        /// </summary>
        private int CurConversationIndex;
        public BEventMappingNode MappingNode;

        /// <summary>
        /// Returns the next text and advances the cursor, or "Done" when none remain; the check
        /// stops at Count - 1, so the last entry never comes out here. Example with ["a","b","c"]:
        /// reads give "a", "b", then "Done" from then on.
        /// </summary>
        public string Conversation{
            get{
                string con = "Done";
                if (Conversations != null && CurConversationIndex < Conversations.Count - 1)
                {
                    con = Conversations[CurConversationIndex];
                    CurConversationIndex++;
                    return con;
                }
                
                return con;
            }
            
        }

        /// <summary>
        /// 取最后一个参数为引导文字
        /// </summary>
        /// <value>The guide fram content.</value>
        public string GuideFramContent{
            // Uses the last conversation entry, the one Conversation never returns; empty string
            // when the list is null or empty.
            get
            {
                string guidstr = string.Empty;
                if(Conversations != null && Conversations.Count > 0)
                {
                    guidstr = Conversations[Conversations.Count - 1];
                    return guidstr;
                }
                
                return guidstr;
            }
            
        }
    }
    /// <summary>
    /// Guide nodes keyed by event ID, filled by BeginEvent and looked up whenever a step should run
    /// or an event ends.
    /// </summary>
    public Dictionary<int,BBaseGuideNode> HandleDic;
    /// <summary>
    /// Step data keyed by event ID; built by InitEventBehaiors and rebuilt only while it is null or
    /// empty.
    /// </summary>
    public Dictionary<int,EventSetData> EventBehaviors;

    public BEventStepInfo StepInfo;


    public void Start()
    {
        InitEventBehaiors();
    }

    /// <summary>
    /// Does nothing if StepInfo is missing or EventBehaviors already holds entries, so later
    /// StepInfo changes are not picked up. Rows are grouped by EventID and appended in row order,
    /// so CurStep follows row order, not StepID: rows for event 3 with StepIDs 2 then 1 make the
    /// StepID 2 step run first. Type comes from the first row seen for each ID.
    /// </summary>
    void InitEventBehaiors()
    {
        if (StepInfo != null) {
            if (EventBehaviors == null || EventBehaviors.Count <= 0)
            {
                if (EventBehaviors == null)
                {
                    EventBehaviors = new Dictionary<int, EventSetData>();
                }

                for (int i = 0; i < StepInfo.Count; i++)
                {
                    if (StepInfo[i] != null)
                    {
                        if (!EventBehaviors.ContainsKey(StepInfo[i].EventID))
                        {
                            EventSetData set = new EventSetData();
                            set.EventID = StepInfo[i].EventID;
                            set.CurStep = 0;
                            set.Type = (BEventType)StepInfo[i].EventType;
                            if (set.EventList == null)
                            {
                                set.EventList = new List<SetData>();
                            }
                            SetData sdata = new SetData();
                            sdata.Step = StepInfo[i].StepID;
                            sdata.MappingNode = null;
                            sdata.Conversations = this.PhraseConversation(StepInfo[i].Conversations);
                            set.EventList.Add(sdata);
                            EventBehaviors.Add(StepInfo[i].EventID, set);
                        }
                        else
                        {
                            EventSetData eset = EventBehaviors[StepInfo[i].EventID];
                            if (eset.EventList == null)
                            {
                                eset.EventList = new List<SetData>();
                            }
                            SetData sdata = new SetData();
                            sdata.Step = StepInfo[i].StepID;
                            sdata.MappingNode = null;
                            sdata.Conversations = this.PhraseConversation(StepInfo[i].Conversations);
                            eset.EventList.Add(sdata);
                        }
                    }
                }
            }
        }
    }

        /// <summary>
        /// Splits the raw text with NLIni using ';' and collects each entry's value, cast to
        /// string, in order; null or empty input gives null, which both SetData getters tolerate.
        /// </summary>
        List<string> PhraseConversation(string _Info)
        {
            if (!string.IsNullOrEmpty(_Info))
            {
                NLIni ini = new NLIni(_Info, ';');
                KeyValuePair<string, nill>[] keyp = ini.AsArray;
                List<string> ret = new List<string>();
                for (int i = 0; i < keyp.Length; i++)
                {
                    string s = (string)keyp[i].Value;
                    ret.Add(s);
                }
                return ret;
            }
            return null;
        }

        /// <summary>
        /// Same parsing as PhraseConversation, with each value cast to int instead of string.
        /// </summary>
        List<int> PhraseConversationShowType(string _Info)
        {
            if (!string.IsNullOrEmpty(_Info))
            {
                NLIni ini = new NLIni(_Info, ';');
                KeyValuePair<string, nill>[] keyp = ini.AsArray;
                List<int> ret = new List<int>();
                for (int i = 0; i < keyp.Length; i++)
                {
                    int s = (int)keyp[i].Value;
                    ret.Add(s);
                }
                return ret;
            }
            return null;
        }

        /// <summary>
        /// 添加事件行为目标节点
        /// </summary>
        /// <param name="_MappingNode"></param>
        public void AddMappingNode(BEventMappingNode _MappingNode)
	    {
	        // Building here covers nodes that register before this component's Start has run.
	        if (EventBehaviors == null || EventBehaviors.Count <= 0)
	        {
                InitEventBehaiors();
	        }
            if (_MappingNode != null)
            {
                foreach (var val in EventBehaviors.Values)
                {
                    // Both Type and EventID must match; AtStep then picks the step by its Step
                    // value, not its position.
                    if (val.Type == _MappingNode.Type && val.EventID == _MappingNode.EventID)
                    {
                        foreach (var val2 in val.EventList)
                        {
                            if (val2.Step == _MappingNode.AtStep)
                            {
                                // The first node registered for a step keeps it; later nodes for
                                // the same step are ignored and receive no GuideFramStr.
                                if (val2.MappingNode == null)
                                {
                                    val2.MappingNode = _MappingNode;
                                    if (!string.IsNullOrEmpty(val2.GuideFramContent))
                                    {
                                        _MappingNode.GuideFramStr = val2.GuideFramContent;
                                    }
                                    // Runs the step at once only when it sits at the event's
                                    // current position, so a node that registers late still starts
                                    // a step that OnEventStepFinished had reached without a node.
                                    if (val.EventList.IndexOf(val2) == val.CurStep && HandleDic != null
                                        && HandleDic.ContainsKey(_MappingNode.EventID)
                                        && HandleDic[_MappingNode.EventID] != null)
                                    {
                                        HandleDic[_MappingNode.EventID].DoEventBehavior(val2);
                                    }
                                }
                                // Stops after the first step whose Step equals AtStep, whether or
                                // not the node was attached.
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 开始事件
        /// </summary>
        /// <param name="_BeginEvent"></param>
        public void BeginEvent(BBaseGuideNode _BeginEvent)
        {
            // Stores the node as its event's handler, replacing any earlier one for the same
            // EventID; the node and its EventData must be non-null.
            if (HandleDic == null)
            {
                HandleDic = new Dictionary<int, BBaseGuideNode>();
            }
            if (HandleDic.ContainsKey(_BeginEvent.EventData.EventID))
            {
                HandleDic[_BeginEvent.EventData.EventID] = _BeginEvent;
            }
            else
            {
                HandleDic.Add(_BeginEvent.EventData.EventID, _BeginEvent);
            }
        }

        /// <summary>
        /// 取消注册事件句柄
        /// </summary>
        /// <param name="EventID"></param>
        public void UnRegisterHandle(int EventID)
        {
            // Unknown IDs and a missing dictionary are ignored.
            if (HandleDic != null &&  HandleDic.ContainsKey(EventID))
            {
                HandleDic.Remove(EventID);
            }
        }

        /// <summary>
        /// Called when a step's node reports completion; advances CurStep of the event whose Type
        /// and EventID match the node. Example with three steps: the moves 0→1 and 1→2 run steps
        /// two and three through the handler, and the move to 3 calls OnEventFinished.
        /// </summary>
        public void OnEventStepFinished(BEventMappingNode _MappingNode)
        {
            if (EventBehaviors == null || EventBehaviors.Count <= 0)
            {
                InitEventBehaiors();
            }
            if (_MappingNode != null)
            {
                foreach (EventSetData evns in EventBehaviors.Values)
                {
                    if (evns.Type == _MappingNode.Type && evns.EventID == _MappingNode.EventID)
                    {
                        evns.CurStep = evns.CurStep + 1;
                        if (evns.CurStep >= evns.EventList.Count)
                        {
                            if (HandleDic != null && HandleDic.ContainsKey(_MappingNode.EventID)
                                && HandleDic[_MappingNode.EventID] != null)
                            {
                                HandleDic[_MappingNode.EventID].OnEventFinished();
                            }
                        }
                        else
                        {
                            // If the next step has no node yet, nothing runs now; AddMappingNode
                            // starts it later, because that node's step index will then equal
                            // CurStep.
                            if (evns.EventList[evns.CurStep].MappingNode != null && HandleDic != null
                                    && HandleDic.ContainsKey(evns.EventList[evns.CurStep].MappingNode.EventID)
                                    && HandleDic[evns.EventList[evns.CurStep].MappingNode.EventID] != null)
                            {
                                HandleDic[evns.EventList[evns.CurStep].MappingNode.EventID].DoEventBehavior(evns.EventList[evns.CurStep]);
                            }
                        }
                       
                    }
                }
            }
        }

}
