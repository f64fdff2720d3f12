/*
 * Component holding three Text fields for an upper, middle and lower value. Its refresh override
 * only calls BUIBaseComponent and writes none of the three texts.
 */
using UnityEngine;

using UnityEngine.UI;

public class BUIHangarUpPlaneBreakGemsCom : BUIBaseComponent
{
    #region Attribute

    public Text TxGemUp;
    public Text TxGemMid;
    public Text TxGemDown;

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
