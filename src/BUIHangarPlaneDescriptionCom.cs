/*
 * Shows the description text of the fighter when told to display (_HParam 1), reading it from a
 * four-element payload [BHRole, BMyRole, BHFighter, BMyFighter].
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class BUIHangarPlaneDescriptionCom : BUIBaseComponent
{
    public Text TxHangarPlaneDescription;

    #region Override

    /// <summary>
    /// Both OnInit overloads only forward to the base component.
    /// </summary>
    public override void OnInit(BUIBaseModule _ParentModule, System.Object _Data)
    {
        base.OnInit(_ParentModule, _Data);
    }

    public override void OnInit(BUIBaseModule _ParentModule, System.Object[] _Data)
    {
        base.OnInit(_ParentModule, _Data);
    }

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);

        int tmpOP = _HParam;

        //显示
        if (tmpOP == 1)
        {
            // Only the BHFighter at index 2 is used, but _Data must hold at least four entries.
            var tmpHRole = _Data[0] as BHRole;
            var tmpMyRole = _Data[1] as BMyRole;
            var tmpHFighter = _Data[2] as BHFighter;
            var tmpMyFighter = _Data[3] as BMyFighter;
            // Nothing is shown without a text field. A missing fighter clears the text to an empty
            // string, so the previous description does not linger.
            if (TxHangarPlaneDescription != null)
            {
                if (tmpHFighter != null)
                {
                    TxHangarPlaneDescription.text = string.Format("{0}", tmpHFighter.desc);
                }
                else
                {
                    TxHangarPlaneDescription.text = string.Format("{0}", string.Empty);
                }
            }
        }
    }

    #endregion
}
