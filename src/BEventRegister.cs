/*
 * On Start, finds the first BBaseGuideNode under each referenced object, inactive ones included,
 * and registers it with BBase.EventCenter. On destroy it unregisters the same nodes. Nothing is
 * done while BBase.EventCenter is null.
 */
using UnityEngine;

/// <summary>
/// 事件注册器
/// 管理需要受引导事件控制的地方
/// </summary>
public class BEventRegister : MonoBehaviour {

    /// <summary>
    /// 需要注册的相关引导句柄
    /// </summary>
    public GameObject[] RefEventInterface;
	// Use this for initialization
	void Start () {
        // An empty or missing array skips registration.
        if (RefEventInterface != null && RefEventInterface.Length > 0)
        {
            this.RegisterHandles();
        }
	}
	
    /// <summary>
    /// 注册引导句柄
    /// </summary>
    void RegisterHandles()
    {
        for (int i = 0; i < RefEventInterface.Length; i++)
        {
            GameObject obj = RefEventInterface[i];
            if (obj != null)
            {
                BBaseGuideNode node = obj.GetComponentInChildren<BBaseGuideNode>(true);
                if (node != null && BBase.EventCenter != null)
                {
                    BBase.EventCenter.ResgisterEventHandle(node);
                }
            }
        }
    }

    /// <summary>
    /// The center removes only nodes it still stores, so a node already replaced by another
    /// instance is left alone.
    /// </summary>
    public void UnRegisterHandles()
    {
        for (int i = 0; i < RefEventInterface.Length; i++)
        {
            GameObject obj = RefEventInterface[i];
            if (obj != null)
            {
                BBaseGuideNode node = obj.GetComponentInChildren<BBaseGuideNode>(true);
                if (node != null && BBase.EventCenter != null)
                {
                    BBase.EventCenter.UnResgisterEventHandle(node);
                }
            }
        }
    }

    void OnDestroy()
    {
        this.UnRegisterHandles();
    }
}
