/*
 * Runs one guide step: a conversation shown line by line, then a clone of a UI node with an arrow
 * or text bubble beside it. DoEventBehavior shows the manager and its conversation frame and
 * starts RunCoversition, where each pointer press sets ShowNextConversation to let the next line
 * through. After "Done" and one more press, DoBehavior clones the step's mapping node, attaches a
 * frame chosen by the node's direction and can route clicks on the clone to the original control.
 * Update keeps the clone on the original until OnEventFinished fires the stored callback, destroys
 * the clone and hides the manager.
 */
using DG.Tweening;
using NL;
using NL.U3D.UI.WindowFram;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 负责事件Map的管理,并控制显示指引框
///
/// </summary>
public class BUIGUIManager : BBaseGuideNode {

    public BUIGuideIntroduceFram GuideFramLeftDownPrefab;
    public BUIGuideIntroduceFram GuideFramLeftUpPrefab;
    public BUIGuideIntroduceFram GuideFramRightDownPrefab;
    public BUIGuideIntroduceFram GuideFramRightUpPrefab;
    public BUIGuideIntroduceFram GuideFramCenterPrefab;

    public BUIGuideArrowFrame GuideArrowFramUpPrefab;
    public BUIGuideArrowFrame GuideArrowFramDownPrefab;

    public BUIGuideIntroduceFram ConversationFrame;

    /// <summary>
    /// The original mapping node that the clone follows in Update.
    /// </summary>
    private GameObject CurRefObj;
    /// <summary>
    /// The clone made by DoBehavior; destroyed in OnEventFinished.
    /// </summary>
    private GameObject CurInstatnceObj;

    /// <summary>
    /// Set by pointer presses and cleared once a line is shown; it gates every step of
    /// RunCoversition.
    /// </summary>
    private bool ShowNextConversation;

    /// <summary>
    /// Only the frame created last is tracked, so Update pins just that one.
    /// </summary>
    private RectTransform CurGuideFram;
    /// <summary>
    /// Callback received in EventHandle and invoked when the event finishes.
    /// </summary>
    private BEventFinishedCallBack CallFunc;

    /// <summary>
    /// Multiplier on the original's scale in Update; for example, an original at scale 1 with a
    /// ratio of 1.2 gives the clone a scale of 1.2.
    /// </summary>
    public float ScaleRatio = 1f;

    public object HadleBase
    {
        get { return this; }
    }
    #region Unity5标准方法

    private void Awake()
    {
        // Hidden until a guide event activates it.
        gameObject.SetActive(false);
    }
    #endregion

    public override void DoEventBehavior(BEventBehaviorManager.SetData _GuideData)
    {
        // Activating first matters, because the coroutine below can only start while the object is
        // active in the hierarchy.
        gameObject.SetActive(true);

        if (ConversationFrame != null&&! ConversationFrame.gameObject.activeInHierarchy)
        {
            ConversationFrame.gameObject.SetActive(true);
        }

        // True at the start so the first line shows without waiting for a press.
        ShowNextConversation = true;

        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(RunCoversition(_GuideData));
        }
    }

    public IEnumerator RunCoversition(BEventBehaviorManager.SetData _GuideData)
    {
        if (_GuideData != null)
        {
            string tmpConversation = _GuideData.Conversation;

            // Each pass reads Conversation again after showing a line, so the loop ends only when
            // the property itself returns "Done". If it returns "Done" from the start, no line is
            // shown.
            while (tmpConversation != (string)"Done")
            {
                if (ShowNextConversation)
                {
                    ConversationFrame.InitTextContent(tmpConversation);
                    ShowNextConversation = false;
                    tmpConversation = _GuideData.Conversation;
                }
            
                // Waits a frame between checks instead of blocking.
                yield return 0;
            }

            // After the last line, holds the frame open until one more press. When no line was
            // shown, the flag is still true from DoEventBehavior and this passes at once.
            while (ShowNextConversation == false)
            {
                yield return 0;
            }
            ShowNextConversation = false;
            ConversationFrame.gameObject.SetActive(false);
            // The clone and its frame appear only after the conversation frame is closed.
            DoBehavior(_GuideData);
        }
        yield return 0;
    }
    /// <summary>
    /// 根据事件表中的一条信息
    /// 生成一个指引信息
    /// </summary>
    /// <param name="_GuideData"></param>
    public void DoBehavior(BEventBehaviorManager.SetData _GuideData)
    {
        // Without a mapping node nothing is shown, and the manager stays active until the event
        // finishes.
        if (_GuideData.MappingNode != null)
        {
            // The original stays in place; the clone is drawn over it under this manager.
            CurRefObj = _GuideData.MappingNode.gameObject;

            BEventMappingNode tmpGuideInstance = Instantiate(_GuideData.MappingNode);

            tmpGuideInstance.transform.SetParent(transform);
            tmpGuideInstance.transform.localScale =Vector3.one;
            // Set explicitly so the clone starts on top of the original, whatever position
            // instantiation and reparenting left it at.
            tmpGuideInstance.transform.position = _GuideData.MappingNode.transform.position;
            CurInstatnceObj = tmpGuideInstance.gameObject;

            tmpGuideInstance.ShowCamera();

            //设置克隆body状态
            tmpGuideInstance.CurObjType = NodeState.CloneState;

            if(tmpGuideInstance != null)
            {
                // With text, each direction has its own bubble prefab; without text, LeftUp and
                // RightUp get the up arrow, while LeftDown, RightDown and Center get the down
                // arrow. For example, a RightDown node with an empty GuideFramStr gets
                // GuideArrowFramDownPrefab. A node of type None gets no frame and only logs an
                // error.
                switch (tmpGuideInstance.CurDirType)
                {
                    case GuideNodeDirType.None:
                        Debug.LogError("没有配置" + tmpGuideInstance.gameObject.name + "Node的Type");
                        break;
                    case GuideNodeDirType.LeftUp:
                        if (!string.IsNullOrEmpty(tmpGuideInstance.GuideFramStr)){
                            if(GuideFramLeftUpPrefab != null)
                            {
                                InitGuideIntroduceFram(tmpGuideInstance, GuideFramLeftUpPrefab, tmpGuideInstance.GuideFramStr);
                            }else
                            {
                                Debug.LogError("GuideFramLeftUpPrefab==null");
                            }
                        }
                        else
                        {
                            if(GuideArrowFramUpPrefab != null)
                            {
                                InitGuideArrowFram(tmpGuideInstance, GuideArrowFramUpPrefab);
                            }else
                            {
                                Debug.LogError("GuideArrowFramUpPrefab==null");
                            }
                        }
                        break;
                    case GuideNodeDirType.LeftDown:
                        if (!string.IsNullOrEmpty(tmpGuideInstance.GuideFramStr))
                        {
                            if (GuideFramLeftDownPrefab != null)
                            {
                                InitGuideIntroduceFram(tmpGuideInstance, GuideFramLeftDownPrefab, tmpGuideInstance.GuideFramStr);
                            }
                            else
                            {
                                Debug.LogError("GuideFramLeftDownPrefab==null");
                            }
                        }
                        else
                        {
                            if (GuideArrowFramDownPrefab != null)
                            {
                                InitGuideArrowFram(tmpGuideInstance, GuideArrowFramDownPrefab);
                            }
                            else
                            {
                                Debug.LogError("GuideArrowFramUpPrefab==null");
                            }
                        }
                        break;
                    case GuideNodeDirType.RightUp:
                        if (!string.IsNullOrEmpty(tmpGuideInstance.GuideFramStr))
                        {
                            if (GuideFramRightUpPrefab != null)
                            {
                                InitGuideIntroduceFram(tmpGuideInstance, GuideFramRightUpPrefab, tmpGuideInstance.GuideFramStr);
                            }
                            else
                            {
                                Debug.LogError("GuideFramRightUpPrefab==null");
                            }
                        }
                        else
                        {
                            if (GuideArrowFramUpPrefab != null)
                            {
                                InitGuideArrowFram(tmpGuideInstance, GuideArrowFramUpPrefab);
                            }
                            else
                            {
                                Debug.LogError("GuideArrowFramUpPrefab==null");
                            }
                        }
                        break;
                    case GuideNodeDirType.RightDown:
                        if (!string.IsNullOrEmpty(tmpGuideInstance.GuideFramStr))
                        {
                            if (GuideFramRightDownPrefab != null)
                            {
                                InitGuideIntroduceFram(tmpGuideInstance, GuideFramRightDownPrefab, tmpGuideInstance.GuideFramStr);
                            }
                            else
                            {
                                Debug.LogError("GuideFramRightDownPrefab==null");
                            }
                        }
                        else
                        {
                            if (GuideArrowFramDownPrefab != null)
                            {
                                InitGuideArrowFram(tmpGuideInstance, GuideArrowFramDownPrefab);
                            }
                            else
                            {
                                Debug.LogError("GuideArrowFramUpPrefab==null");
                            }
                        }
                        break;
                    case GuideNodeDirType.Center:
                        if (!string.IsNullOrEmpty(tmpGuideInstance.GuideFramStr))
                        {
                            if (GuideFramCenterPrefab != null)
                            {
                                InitGuideIntroduceFram(tmpGuideInstance, GuideFramCenterPrefab, tmpGuideInstance.GuideFramStr);
                            }
                            else
                            {
                                Debug.LogError("GuideFramCenterPrefab==null");
                            }
                        }
                        else
                        {
                            if (GuideArrowFramDownPrefab != null)
                            {
                                InitGuideArrowFram(tmpGuideInstance, GuideArrowFramDownPrefab);
                            }
                            else
                            {
                                Debug.LogError("GuideArrowFramUpPrefab==null");
                            }
                        }
                        break;
                    default:
                        break;
                }
            }

            // Runs for every clone, including one whose direction is None.
            tmpGuideInstance.RegisterListener();
            // In mapping mode, a click on the clone calls the original's button handler, or its
            // toggle handler when it has no button; the button takes precedence.
            if(_GuideData.MappingNode.UType == UsingType.utMaping)
            {
                if (_GuideData.MappingNode.EventButton != null)
                {
                    tmpGuideInstance.MapCallFuc = _GuideData.MappingNode.EventButton.GuideEventClick;
                }
                else if (_GuideData.MappingNode.EventToggle != null)
                {
                    tmpGuideInstance.MapCallFuc = _GuideData.MappingNode.EventToggle.EventToggleClick;
                }
            }

            // The clone's own DoBehavior is called only while the clone is inactive in the
            // hierarchy, for example when the copied node was itself inactive.
            if (!tmpGuideInstance.gameObject.activeInHierarchy)
            {
                tmpGuideInstance.DoBehavior();
            } 
        }
    }
    /// <summary>
    /// 初始化指引框
    /// </summary>
    /// <param name="_GuideNode"></param>
    /// <param name="_FramPrefab"></param>
    /// <param name="_ShowStr"></param>
    public void InitGuideIntroduceFram(BEventMappingNode _GuideNode, BUIGuideIntroduceFram _FramPrefab, 
        string _ShowStr)
    {
        // Empty or null text produces no bubble at all.
        if(string.IsNullOrEmpty(_ShowStr))
        {
            return;
        }
        if(_GuideNode!=null && _FramPrefab!=null)
        {
          BUIGuideIntroduceFram tmpGuideFram =  Instantiate(_FramPrefab);
          // The bubble is parented to the clone, so it moves with it and is destroyed together
          // with it.
          tmpGuideFram.transform.SetParent(_GuideNode.transform);
          CurGuideFram = tmpGuideFram.GetComponent<RectTransform>();
          // Anchored at the node's pivot with neutral rotation and unit scale; Update reapplies
          // the zero position every frame.
          CurGuideFram.anchoredPosition = Vector2.zero;
          tmpGuideFram.transform.localRotation = Quaternion.identity;
          tmpGuideFram.transform.localScale = Vector3.one;
          if(!string.IsNullOrEmpty(_ShowStr))
          {
              tmpGuideFram.InitTextContent(_ShowStr);
          }
        }
    }
    /// <summary>
    /// 初始化箭头引导框
    /// </summary>
    /// <param name="_GuideNode"></param>
    /// <param name="_FramPrefab"></param>
    public void InitGuideArrowFram(BEventMappingNode _GuideNode, BUIGuideArrowFrame _FramPrefab)
    {
        if (_GuideNode != null && _FramPrefab != null)
        {
            BUIGuideArrowFrame tmpGuideFram = Instantiate(_FramPrefab);
            if(tmpGuideFram !=null)
            {
                // Direction and animation are set up from the node's CurDirType before the arrow
                // is reparented.
                tmpGuideFram.InitArrowFrame(_GuideNode);
                tmpGuideFram.transform.SetParent(_GuideNode.transform);
                CurGuideFram = tmpGuideFram.GetComponent<RectTransform>();

                CurGuideFram.anchoredPosition = Vector2.zero;
                tmpGuideFram.transform.localRotation = Quaternion.identity;
                tmpGuideFram.transform.localScale = Vector3.one;
            }
        }
    }

    private void Update()
    {
        // Both checks cover the time before DoBehavior runs and after OnEventFinished destroys the
        // clone.
        if (CurRefObj != null && CurInstatnceObj!=null)
        {
            CurInstatnceObj.gameObject.transform.position = CurRefObj.transform.position;
            (CurInstatnceObj.GetComponent<RectTransform>()).localScale = 
                CurRefObj.GetComponent<RectTransform>().localScale * ScaleRatio;
        }
        if (CurGuideFram != null)
        {
            // Reset to zero every frame so the frame stays on its node's anchor point.
            CurGuideFram.anchoredPosition = Vector2.zero;
        }
    }

    #region IEvent3
    public override void EventHandle(BEventFinishedCallBack _CallBack)
    {
        // Stores the callback for OnEventFinished, starts the event through BBase and marks this
        // node as registered.
        CallFunc = _CallBack;
        BBase.StartEvent(this);
        IsRegister = true;
    }

    public void OnDestroy()
    {
        if (BBase.EventManager != null)
        {
            // Unregisters by event ID, and only when the event manager still exists.
            BBase.EventManager.UnRegisterHandle(EventData.EventID);
        }
    }

    public override void OnEventFinished()
    {

        if (CallFunc != null)
        {
            // The callback runs before cleanup and receives this node's EventData.
            CallFunc(EventData);
        }
        if (CurInstatnceObj != null)
        {
            // Destroying the clone also removes the bubble or arrow parented to it.
            Destroy(CurInstatnceObj);
        }
        // Deactivating the manager stops its coroutines and Update until the next DoEventBehavior.
        gameObject.SetActive(false);
    }
    #endregion

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        // Any press on the manager advances the conversation by one line.
        ShowNextConversation = true;
    }
}
