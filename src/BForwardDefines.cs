/*
 * Declares the tab-or-comma separator option and the event type enumeration.
 */
using UnityEngine;
using NL;
using NL.Message;
using NL.U3D;
using NL.U3D.IsolateModule;

/*
* CharSplitChar控制
*	 
*/
public enum BCCharSplite
{
  csTab = 0,
  csComma = 1
}

// 事件类型
//
public enum BEventType
{
  betGuide =1     // 引导
}
