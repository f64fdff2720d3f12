/*
 * Button holding an icon and a cost text. Its click and refresh overrides only call
 * BUIBaseButtonComponent, so it sends no hangar message of its own and writes neither field.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIHangarUpPlaneBreakBtn : BUIBaseButtonComponent
{
    #region Attribute

    public Image ImgIcon;
    public Text TxCost;

    #endregion

    #region MonoBehaviour functions
    #endregion

    protected override void OnClick()
    {
        base.OnClick();
    }

    #region Data Refresh

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }

    #endregion
}
