using UnityEngine;

/// <summary>
/// 【游戏框架】
/// 对象根节点类
/// 所有挂载于 名为 __SPRITEROOT 的节点之下
/// </summary>
public class NSpriteRoot : MonoBehaviour
{
    private static NSpriteRoot mROOT;
    //根节点单例 属性 该属性如果为空则  生成 __SPRITEROOT 节点
    public static NSpriteRoot ROOT
    {
        get
        {
            // Created on first use when no root has woken yet.
            if (mROOT == null)
            {
                GameObject obj = new GameObject("__SPRITEROOT");
                mROOT = obj.AddComponent<NSpriteRoot>();
            }
            return mROOT;
        }
    }
    private void Awake()
    {
        // A root placed in the scene registers itself, and the latest Awake wins.
        mROOT = this;
    }
}
