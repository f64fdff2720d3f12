/*
 * A scroller card carrying a role id and an arbitrary data payload.
 */
using System ;
using NL.U3D.UI.WindowFram;


public class BUIScrollCard : NIControl
{
	public Int32 RoleID ;
	public object Data ;
}
