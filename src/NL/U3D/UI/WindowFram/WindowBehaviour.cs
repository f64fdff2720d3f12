/*
 * Abstract base shared by DeskTop and SubWindow: a state field that the switching coroutines poll,
 * a UID used as a lookup key, a module list, and the open, close and module-call contract.
 */
using System.Collections.Generic;
using UnityEngine;
namespace NL.U3D.UI.WindowFram
{
    //..窗口的行为模块..
    public abstract class WindowBehaviour:MonoBehaviour
    {
        /// <summary>
        /// Coroutines in DeskTop and WindowManager loop until this reaches showing or hiding, so an
        /// implementation has to set these for a switch to finish.
        /// </summary>
        public WindowState state;

        [HideInInspector] 
        public int UID;

        /// <summary>
        /// 基类实现
        /// </summary>
        public List<BUIBaseModule> UIModuleList;//窗口上挂的UI组件列表

        public abstract void OpenWindow();

        /// <summary>
        /// Returns the delay in seconds before the window is hidden: 0 for SubWindow, the computed
        /// close delay for DeskTop.
        /// </summary>
        public abstract float CloseWindow();

        #region BUIMosuleInterface接口

        /// <summary>
        /// 窗口上挂载的UI模块对外发出调用的行为
        /// </summary>
        /// <param name="_Who">激发了调用行为的模块</param>
        /// <param name="_Msg">要调用的方法名称</param>
        /// <param name="_HParam">调用方法需要的第一个参数</param>
        /// <param name="_LParam">调用方法需要的第二个参数</param>
        /// <param name="_Data">额外的参数要通过object[]的形式放在data中传递</param>
         public abstract void OnUIModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object[] _Data);

         ///<summary>
         //基于复合模块之间的行为响应
         ///<summary>
        public abstract void OnModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object _Data);

        //..获取控件上挂载的UI模块..
        public abstract void InitAllUIModule();

        #endregion
        
    }
}
