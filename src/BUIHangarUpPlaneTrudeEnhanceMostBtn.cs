/*
 * Button component that runs the base click handling and then plays its optional sound. Unlike
 * BUIHangarUpPlaneTrudeEnhanceBtn, it sends nothing to a parent module, and its refresh override
 * only calls the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUIHangarUpPlaneTrudeEnhanceMostBtn : BUIBaseButtonComponent
{
    #region Attribute

    public Image ImgIcon;
    public Text TxCost;

    //声音&动效
    public ICSoundEFF Mod_SE_NormalBt;
    #endregion

    #region MonoBehaviour functions
    #endregion

    protected override void OnClick()
    {
        base.OnClick();
        if (Mod_SE_NormalBt != null)
        {
            ICSoundPlayer.Instance.PlaySound(Mod_SE_NormalBt);
        }
    }

    #region Data Refresh

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }

    #endregion
}
