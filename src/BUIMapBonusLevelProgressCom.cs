/*
 * Progress bar that sets its fill amount from message 109 when the payload is a boxed float. Other
 * codes, other payload types or a missing ProgressImg are ignored.
 */
using NL.U3D.UI.WindowFram;
using UnityEngine;
using UnityEngine.UI;

public class BUIMapBonusLevelProgressCom : BUIBaseComponent
{
    public BUIComFillImage ProgressImg;

    public override void OnInit(BUIBaseModule _ParentModule, object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);
    }

    public override void CallComponentDo( string _Msg ,  int _HParam ,  int _LParam ,  object _Data )
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
        if (_HParam == 109)
        {
            if (_Data != null && _Data is float && ProgressImg != null)
            {
                ProgressImg.SetFillAmount((float)_Data);
            }
        }
    }
}
