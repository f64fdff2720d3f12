/*
 * Component holding two Text fields for a current and a next level cap. Its refresh override only
 * calls BUIBaseComponent and sets neither text.
 */
using UnityEngine;

using UnityEngine.UI;

public class BUIHangarUpPlaneBreakValueCom : BUIBaseComponent
{
    #region Attribute

    public Text TxCurMostLevel;
    public Text TxNexMostLevel;

    #endregion

    #region MonoBehaviour functions
    #endregion

    #region Data Refresh

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }

    #endregion
}
