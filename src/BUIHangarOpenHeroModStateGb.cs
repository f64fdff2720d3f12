using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Starts inactive from Awake; a message alone cannot show it since CallComponentDo does nothing.
/// </summary>
public class BUIHangarOpenHeroModStateGb : BUIBaseComponent
{

    void Awake()
    {
        this.gameObject.SetActive(false);

    }

    /// <summary>
    /// 组件回调
    /// </summary>
    /// <param name="_Msg"></param>
    /// <param name="_HParam"></param>
    /// <param name="_LParam"></param>
    /// <param name="_Data"></param>
    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
    }
}
