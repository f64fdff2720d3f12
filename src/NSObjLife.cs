/*
 * Runs a delayed lifecycle action. Each time the object is enabled, a coroutine waits lifeTime
 * seconds and then destroys, activates or deactivates either this object or target, according to
 * deadType.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 【游戏框架】
/// 对象声明周期组件
/// 可实现自毁，释放目标，激活自身 失活自身，激活目标 失活目标 等
/// </summary>

public class NSObjLife : MonoBehaviour
{
    //死亡类型
    public enum DeadType
    {
        None,//无效
        DestorySelf,//自毁
        DestoryTarget,//释放目标
        ActiveSelf,//激活自身
        DisActiveSelf,//失活自身
        ActiveTarget,//激活目标
        DisActiveTarget//失活目标
    }
    public float lifeTime = 0;//存活时间
    //存活时间终了之后的目标
    public GameObject target;
    public DeadType deadType = DeadType.None;//死亡类型
    // Use this for initialization
    void Awake()
    {
        // Only the target-based types use target, and a missing one is just logged here.
        if (deadType == DeadType.DestoryTarget
            || deadType == DeadType.ActiveTarget
            || deadType == DeadType.DisActiveTarget)
        {
            if (!(bool)target)
                Debug.Log("空对象");
        }
    }
    private Coroutine mAction;
    //激活开始计时
    void OnEnable()
    {
        // Stopping the earlier coroutine before starting a new one keeps repeated enables from
        // stacking several pending actions.
        if (mAction != null) StopCoroutine(mAction);
        mAction = StartCoroutine(Action());
    }
    //等待计时结束 执行相对应的事件
    IEnumerator Action()
    {
        // Unity stops coroutines when the object is deactivated, so disabling during the wait
        // cancels the action until the next enable restarts the full wait.
        yield return new WaitForSeconds(lifeTime);
        switch (deadType)
        {
            case DeadType.None:
                yield return null;
                break;
            case DeadType.DestorySelf:
                Destroy(gameObject);
                break;
            case DeadType.DestoryTarget:
                Destroy(target);
                break;
            case DeadType.ActiveSelf:
                gameObject.SetActive(true);
                break;
            case DeadType.DisActiveSelf:
                gameObject.SetActive(false);
                break;
            case DeadType.ActiveTarget:
                target.SetActive(true);
                break;
            case DeadType.DisActiveTarget:
                target.SetActive(false);
                break;
        }
    }
}
