/*
 * Desktop window with no members of its own; all its behaviour comes from DeskTop.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening ;
using NL.U3D.UI.WindowFram;
using NL;

public class DTCurrency : DeskTop {
}
