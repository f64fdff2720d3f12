/*
 * Shows the current and best floor of an unlimited run. The values come from one message of the
 * form "current;best", sent by the settlement window when it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class BUISettleUnlimitedRewardMod : BUIBaseModule
{
    public Text TxCurFloor;
    public Text TxMostFloor;

    public override void InitBaseMoudle(NL.U3D.UI.WindowFram.WindowBehaviour _ParentWindow, object[] _Data = null)
    {
        base.InitBaseMoudle(_ParentWindow, _Data);
        
    }

    public override void CallUIModuleDo(string _Msg, int _HParam = 0, int _LParam = 0, object[] _Data = null)
    {
        base.CallUIModuleDo(_Msg, _HParam, _LParam, _Data);
        // A null or empty message leaves both labels as they were.
        if (!string.IsNullOrEmpty(_Msg))
        {
            // The message must hold at least two ';'-separated parts. For example "12;30" puts
            // "12" in the current-floor label and "30" in the best-floor label.
            string[] tmpStr = _Msg.Split(';');
            if (TxCurFloor != null)
            {
                TxCurFloor.text = string.Format("本次成绩： {0} 层", tmpStr[0]);
            }
            if (TxMostFloor != null)
            {
                TxMostFloor.text = string.Format("最好成绩： {0} 层", tmpStr[1]);
            }
        }
    }
}
