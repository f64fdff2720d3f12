/*
 * A module holding a description text field whose init, module-call and component-call overrides
 * all pass straight through to BUIBaseModule without adding behavior.
 */
using UnityEngine;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;

public class BUIHangarPlaneDescriptionMod : BUIBaseModule
{
    public Text TxHangarPlaneDescription;

    #region API

    public override void InitBaseMoudle(WindowBehaviour _ParentWindow, object[] _Data)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
    }

    public override void CallUIModuleDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
    }

    public override void OnComponentCall(BUIBaseComponent _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.OnComponentCall(_Who, _Msg, _HParam, _LParam, _Data);
    }

    #endregion

    #region 内部方法

    #endregion
}
