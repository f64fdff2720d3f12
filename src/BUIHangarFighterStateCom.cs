using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a state object that starts hidden and that no message here changes.
/// </summary>
public class BUIHangarFighterStateCom: BUIBaseComponent
{
    public GameObject GoFighterState;

    void Awake()
    {
        // GoFighterState must be assigned in the scene, or Awake throws.
        GoFighterState.SetActive(false);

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
