using UnityEngine;


//NSprite类型 此类 Sprite类
//由类型决定其  生命周期  和 父子状态

/// <summary>
/// 对象挂在类型
/// 以下   表示挂在于    NSpriteRoot 下
/// </summary>
public enum NSPriteMountType
{
    smNone, // 无    
    smInWorld, //于全局世界当中
    smByParentSpace, //于父节点位置上
    smByRoot, //于NSSpriteRoot节点上
    smRefenceByParent,//引用父节点坐标 后 放置于  NSpriteRoot节点上
}

/// <summary>
/// 【游戏框架】
/// NSprite类型基类
/// 
/// </summary>
public class NSprite : MonoBehaviour
{

    public NSPriteMountType MountType;//挂载类型
    public float LifeTime = 1;//生命周期
    protected NSAction EndAction;//结束时动作
    //初始化 引用 EndAction 此处为利于派生  用虚函数 和virtual
    protected virtual void Awake()
    {
        // EndAction is optional; without one, End does nothing.
        EndAction = GetComponent<NSAction>();

    }
    //开始 设置Sprite根节点 和 结束计时
    protected virtual void Start()
    {
        // Any mount type other than smNone moves the object under the shared sprite root, and the
        // world position is kept.
        if (MountType != NSPriteMountType.smNone)
        {
            transform.parent = NSpriteRoot.ROOT.transform;
        }
        // Subclasses depend on this timer to finish after LifeTime seconds.
        Invoke("End", LifeTime);
    }
    //结束 执行结束事件
    public virtual void End()
    {
        if (EndAction != null)
        {
            EndAction.Action();
        }
    }
}
