/*
 * Marks a scene object as the target of one guide step, identified by Type, EventID and AtStep,
 * and hands itself to BBase when RegisterMappingNode is called. A clone copy listens to its button
 * or toggle. When used, it hides the related camera if flagged, reports the step finished to BBase
 * and destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 引导业务节点
/// 用以创建游戏功能节点操作
/// 节点引用由引导创建模块管理
/// </summary>
public class BEventMappingNode : MonoBehaviour
{
    #region 引导映射字段
    public BEventType Type;
    public int EventID;
    /// <summary>
    /// Matched against SetData.Step, not a list position, when the behavior manager attaches this
    /// node.
    /// </summary>
    public int AtStep;
    public UsingType UType;
    public NodeState CurObjType;

    /// <summary>
    /// 关联某相机行为
    /// </summary>
    public bool isOpenRelationNode;

    public GuideNodeDirType CurDirType;
    /// <summary>
    /// Filled by the behavior manager from the step's last conversation entry when this node is
    /// attached.
    /// </summary>
    public string GuideFramStr;

    /// <summary>
    /// 可操作引导委托
    /// </summary>
    public CallFaction MapCallFuc;
    /// <summary>
    /// 引导控制注册按钮
    /// </summary>
    public BUIBaseButtonComponent EventButton;
    /// <summary>
    /// 引导开关注册开关
    /// </summary>
    public BUIBaseToggleComponet EventToggle;



    UnityEngine.UI.Button m_EventButton;
    Toggle m_EventToggle;
    /// <summary>
    /// 开始演示事件委托
    /// </summary>
    public delegate void CallFaction();
    #endregion    
    #region 通用方法
    public void Awake()
    {
    }

    private void Start()
    {

    }
    /// <summary>
    /// 注册监听
    /// </summary>
    public void RegisterListener()
    {
        // Only clone copies get listeners; other nodes stay inert. A Button on this object is used
        // in preference to one in its children.
        if (CurObjType == NodeState.CloneState)
        {
            m_EventButton = GetComponent<Button>();
            if (m_EventButton != null)
            {
                m_EventButton.onClick.AddListener(DoBehavior);
            }
            else
            {
                m_EventButton = GetComponentInChildren<Button>();
                if (m_EventButton != null)
                {
                    m_EventButton.onClick.AddListener(DoBehavior);
                }
            }
            m_EventToggle = GetComponent<Toggle>();
            if (m_EventToggle != null)
            {
                m_EventToggle.onValueChanged.AddListener(this.ToggleClick);
            }
        }
    }

    /// <summary>
    /// Acts only when the toggle turns on; turning it off does nothing.
    /// </summary>
    public void ToggleClick(bool IsSelect){
        if(IsSelect)
        {
            this.DoBehavior();
        }
    }

    public void DoBehavior()
    {
        HideCamera();
        if (UType == UsingType.utClone)
        {
            if(CurObjType == NodeState.CloneState)
            {
                BBase.OnEventBehaviorFinished(this);
                DestroyImmediate(this.gameObject);
            }
        }
        else if(UType == UsingType.utMaping)
        {
            // In mapping mode the step is reported finished only when MapCallFuc is set, yet the
            // clone is destroyed either way.
            if (CurObjType == NodeState.CloneState)
            {
                if(this.MapCallFuc != null){
                    this.MapCallFuc();

                    BBase.OnEventBehaviorFinished(this);
                }
                DestroyImmediate(this.gameObject);
            } 
        }
    }

    public void RegisterMappingNode()
    {
        BBase.AddEventMappingNode(this);
    }

    public void ShowCamera()
    {
        if (isOpenRelationNode)
        {
            // Camera 0 of BGCameraManager is the one shown and hidden.
            BGCamera tmpBGCamear = BGCameraManager.Instance.GetCamera(0);
            if (!object.ReferenceEquals(tmpBGCamear, null))
                tmpBGCamear.ShowCamera();
        }
    }

    public void HideCamera()
    {
        if (isOpenRelationNode)
        {
            BGCamera tmpBGCamear = BGCameraManager.Instance.GetCamera(0);
            if (!object.ReferenceEquals(tmpBGCamear, null))
                tmpBGCamear.HideCamera();
        }
    }

    #endregion

}
