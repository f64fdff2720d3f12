/*
 * Child window that shows and hides by toggling its GameObject and setting state immediately. On
 * close it reports to the one callback its DeskTop installs, so the desktop can forget it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace NL.U3D.UI.WindowFram
{
	public class SubWindow:WindowBehaviour
	{
		public Action<SubWindow> onCloseWindow;
        public override float CloseWindow()
		{
			// Order matters: state is already hiding when the callback runs. The return of 0 means
			// there is no close delay.
			gameObject.SetActive(false);
			state = WindowState.hiding;
			OnClose();
			return 0;
		}
		protected virtual void OnClose()
		{
			if(onCloseWindow != null)
			{
				onCloseWindow(this);
			}
		}
		public override void OpenWindow()
		{
			gameObject.SetActive(true);
			state = WindowState.showing;
		}
		public T GetSubWindowWithType<T>() where T : SubWindow
		{

            // Returns this window cast to T when it is one, otherwise null.
            if (this is T)
            {
                return (this as T);
            }
            return null;
        }
        #region 实现WindowBehaviour的抽象方法

        public override void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data)
        {

        }

        public override void OnModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object _Data)
        {

        }

        /// <summary>
        /// 由子窗口管理的模块调用合适的方法来做子窗口功能的相应
        /// </summary>
        /// <param name="_Msg"></param>
        /// <param name="_HParam"></param>
        /// <param name="_LParam"></param>
        /// <param name="_Data"></param>
        public virtual void CallSubWindowDo(string _Msg, int _HParam, int _LParam, object[] _Data) 
        {
           
        }
        public override void InitAllUIModule()
        {
            if (UIModuleList == null)
            {
                UIModuleList = new List<BUIBaseModule>();
            }
            // Clears before refilling and includes inactive children, so repeated calls rebuild
            // the list instead of growing it.
            UIModuleList.Clear();
            BUIBaseModule[] _mouldeList = GetComponentsInChildren<BUIBaseModule>(true);
            UIModuleList.AddRange(_mouldeList);
        }

        #endregion
    }
}
