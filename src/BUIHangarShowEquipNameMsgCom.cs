using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds a plane name text; messages go only to the base and this class sets no text.
/// </summary>
public class BUIHangarShowEquipNameMsgCom : BUIBaseComponent
{
    public Text TxPlaneName;

    void Start()
    {
    }

    void Update()
    {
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
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}
