/*
 * Role-chip display component holding an icon and a text; its CallComponentDo only forwards to the
 * base class.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.UI;
using NL.U3D.UI.WindowFram;
using UnityEngine.Events;
using NL.Core.HotUpdate;

public class BUIHangarUpHeroChipCom : BUIBaseComponent
{
    public Image ImgHeroChipIcon;

    public Text TxHeroChip;

    public override void CallComponentDo(string _Msg, int _HParam, int _LParam, object[] _Data)
    {
        base.CallComponentDo(_Msg, _HParam, _LParam, _Data);
    }
}
