/*
 * Switches between DeskTop children by UID in response to window messages, keeping a history stack
 * for going back. Start does nothing, so Init has to be run as a coroutine. Init registers
 * HandleMSG, collects and hides the desktops, opens the default one, then jumps to any pending
 * target. A desktop switch runs SwapDesktopSequence: close curtain, record history, close the old
 * desktop, open the new one, open the curtain, open the sub-window. The swaping flag drops
 * requests made meanwhile.
 */
using NL.U3D.Common;
using NL.U3D.Frame.Message;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
namespace NL.U3D.UI.WindowFram
{
	//..个窗口管理..
    public class WindowManager : MonoBehaviour
	{
        public static readonly int[] WIN_MSG_MAP = new int[] { 
            (int)WINDOW_MSG.goto_window, 
            (int)WINDOW_MSG.goto_last_window, 
            (int)WINDOW_MSG.goto_default_window ,
            (int)WINDOW_MSG.close_single_window,
        };
		public int defaultDeskUID;
		public CurtainController curtain;
		public bool autoInit;
        private DeskTop curDesk;

        private Dictionary<int, DeskTop> desktops = new Dictionary<int, DeskTop>();
		protected virtual void Start()
		{
		}
        public IEnumerator Init()
        {
            yield return 0;
            Root.RegisterMSGHandler(new MSGDelegate(HandleMSG), WIN_MSG_MAP);
            yield return null;
            DeskTop[] _winds = GetComponentsInChildren<DeskTop>(true);
            if (desktops == null)
            {
                desktops = new Dictionary<int, DeskTop>();
            }
            foreach (DeskTop win in _winds)
            {
                // Every desktop starts hidden so that only the one opened next is visible.
                if (win.gameObject.activeInHierarchy)
                {
                    win.gameObject.SetActive(false);
                }
                if (!desktops.ContainsKey(win.UID))
                {
                    desktops.Add(win.UID, win);
                }
            }
            int _firstDesktop = defaultDeskUID;
            if (desktops.TryGetValue(_firstDesktop, out curDesk))
            {
                curDesk.OpenWindow();
                // DeskTop reaches showing only after OpenDelay and its Init steps, so this can
                // span several frames.
                while (curDesk.state != WindowState.showing)
                {
                    yield return null;
                }
            }
            if (curtain != null)
            {
                curtain.gameObject.SetActive(false);
            }
            // A non-zero pending desktop is visited once and then cleared, so it is not reused on
            // a later Init.
            if (UIWinMessageCenter.instance.DesktopID != 0)
            {
                GoToWindow(UIWinMessageCenter.instance.DesktopID, UIWinMessageCenter.instance.SubwinID);
                UIWinMessageCenter.instance.ClearDefaultDesktop();
                UIWinMessageCenter.instance.ClearDefaultSubWin();
            }
        }
        private bool swaping = false;
        private void HandleMSG(int _id, float _time, int _lParam, int _hParam, object _data)
        {
            // Only goto_window, goto_default_window and goto_last_window are acted on; other IDs
            // fall through the switch.
            switch (_id)
            {
                case (int)WINDOW_MSG.goto_window:
                    GoToWindow(_lParam, _hParam);
                    break;
                case (int)WINDOW_MSG.goto_default_window:
                    GoToDefaultDeskTop();
                    break;
                case (int)WINDOW_MSG.goto_last_window:
                    GoToLastDeskTop();
                    break;
            }
        }
        /// <summary>
        /// For goto_window, lParam is the desktop and hParam the sub-window. Example: lParam 2 with
        /// hParam 5 targets sub-window 5 on desktop 2.
        /// </summary>
        private void GoToWindow(int _desktop,int _window)
        {
            // Staying on the same desktop changes only the sub-window and adds nothing to the
            // history.
            if (_desktop == curDesk.UID)
            {
                curDesk.OpenSubwindow(_window);
            }
            else
            {
                if (!swaping)
                {
                    swaping = true;
                    StartCoroutine(SwapDesktopSequence(_desktop, _window));
                }
            }
        }
        private void GoToDefaultDeskTop()
        {
            if (curDesk.UID != defaultDeskUID)
            {
                if (!swaping)
                {
                    swaping = true;
                    StartCoroutine(SwapDesktopSequence(defaultDeskUID, 0));
                }
            }
        }
        private void GoToLastDeskTop()
        {
			// With no history, going back means going to the default desktop.
			if(windowStack == null || windowStack.Count < 1)
			{
				GoToDefaultDeskTop();
				return;
			}
			// When the popped desktop differs from the current one, the swap pushes the desktop
			// being left, which takes the popped entry's place on the stack.
			WindowInfo info = windowStack.Pop();
            if (info != null)
            {
                GoToWindow(info.desktop, info.window);
            } 
		}
        private Stack<WindowInfo> windowStack;
        private IEnumerator<int> SwapDesktopSequence(int _next, int _sub)
        {
            bool _curtainAnimFinish = false;
            if (curtain != null)
            {
                curtain.CloseCurtain(() => {
                    _curtainAnimFinish = true;
                });
                while (!_curtainAnimFinish)
                {
                    yield return 0;
                }
            }
            if (windowStack == null)
            {
                windowStack = new Stack<WindowInfo>();
            }
            // Reaching the default desktop empties the history, so the default is always the
            // bottom. Any other target records the desktop being left and its open sub-window UID.
            if (_next == defaultDeskUID)
            {
                windowStack.Clear();
            }
            else
            {
                windowStack.Push(new WindowInfo(curDesk.UID, curDesk.CurWindowUID));
            }
            curDesk.CloseWindow();
            // DeskTop sets hiding only after its close delay, so this waits for the close
            // animation.
            while (curDesk.state != WindowState.hiding)
            {
                yield return 1;
            }
            // An unknown UID leaves curDesk unchanged, so the same desktop is closed and then
            // reopened.
            if (desktops.ContainsKey(_next))
			{
                curDesk = desktops[_next];
			}
			curDesk.OpenWindow();
			while(curDesk.state != WindowState.showing)
			{
                yield return 2;
			}
			// Reset so the same flag can track the opening animation.
			_curtainAnimFinish = false;
			if(curtain != null)
			{
				curtain.OpenCurtain(()=>{
                    _curtainAnimFinish = true;
				});
				while(!_curtainAnimFinish)
				{
					yield return 3;
				}
			}
			// The sub-window opens only after the curtain is fully open.
			curDesk.OpenSubwindow(_sub);
			yield return 10;
            // Cleared last, so every switch request made during the whole sequence is dropped.
            swaping = false;
        }
        /// <summary>
        /// One history entry: a desktop UID and the sub-window UID that was open on it.
        /// </summary>
        public class WindowInfo
        {
            public int desktop;
            public int window;
            public WindowInfo(int _desktop, int _window)
            {
                desktop = _desktop;
                window = _window;
            }
        }
	}
}
