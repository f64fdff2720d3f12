/*
 * Top-level window that owns a set of SubWindow children keyed by UID and shows at most one of
 * them at a time. OpenWindow defers to DoOpen by OpenDelay. The first open runs the Init
 * coroutine, which builds the sub-window table; later opens only reactivate the object. Closing
 * first closes the current sub-window, then deactivates or destroys the desktop after a computed
 * delay. Sub-window switches run as a coroutine guarded by swaping, and requests made during a
 * switch are dropped.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NL.U3D.UI.WindowFram

{
	public class DeskTop:WindowBehaviour
	{
		[HideInInspector]
		public int defaultWin;
		[HideInInspector]
		public bool showCharactor;
		public float OpenDelay;
		public float CloseDelay;
		[Header("组成的动画列表：")]
		public List<Animator> animatorList;
		public float GiftDelay = 1.0f;
		public int GiftType;
		public DTShowModel ShowModel;
		public bool DestroyWhenClose = false;
		/// <summary>
		/// Each yield holds the sequence for a step. WindowManager polls for state == showing, so
		/// the final assignment is what lets it continue.
		/// </summary>
		protected virtual System.Collections.Generic.IEnumerator<int> Init()
		{
			state = WindowState.initializing;
			yield return 0;
			GenerateSubWindowsDict();
			gameObject.SetActive(true);
			yield return 1;
			state = WindowState.showing;
		}
        private Dictionary<int, SubWindow> subWindows;
        /// <summary>
        /// Returns 0 when no sub-window is open. WindowManager stores this value in its history,
        /// and OpenSubwindow treats 0 as "nothing" when no sub-window is open.
        /// </summary>
        public int CurWindowUID
        {
            get
            {
                if (curWindow == null) return 0;
                return curWindow.UID;
            }
        }
		protected void GenerateSubWindowsDict()
		{
            // Inactive children are included, so hidden sub-windows are still registered. If no
            // children are found, subWindows keeps its previous value, which may be null.
            SubWindow[] _subWins = GetComponentsInChildren<SubWindow>(true);
			if(_subWins != null && _subWins.Length > 0)
			{
                subWindows = new Dictionary<int, SubWindow>();
                foreach (SubWindow _win in _subWins)
				{
                    // With duplicate UIDs the first one found wins, and the later ones get no
                    // close callback.
                    if (!subWindows.ContainsKey(_win.UID))
                    {
                        subWindows.Add(_win.UID, _win);
                        // Plain assignment, so any callback the sub-window held before is
                        // replaced.
                        _win.onCloseWindow = OnWindowClose;
                    }
				}
			}
		}
        private void OnWindowClose(SubWindow _win)
        {
            // Only forgets the current sub-window if that is the one closing, so closing some
            // other sub-window does not lose track.
            if (curWindow == _win)
            {
                curWindow = null;
            }
        }
		protected void PlayCloseAnimation()
		{
			for(int i = 0; i < animatorList.Count; i++)
			{
				if(animatorList[i] != null)
				{
					animatorList[i].SetTrigger("Close");
				}
			}
		}
        public override float CloseWindow() 
        {
            return Close(false);
        }
        public virtual float Close(bool _destroy)
        {
            if (curWindow != null)
            {
                curWindow.CloseWindow();
                curWindow = null;
            }
           return DoClose(_destroy);
        }

        private float DoClose(bool _destroy) 
        {
            BAnimRequester requester = new BAnimRequester(BAnimField.afOnHide);
            // The requester goes to this object and all its children. The wait is the larger of
            // CloseDelay and the requester's Duration afterwards: CloseDelay 0.3 and Duration 0.5
            // gives 0.5.
            transform.BroadcastMessage("RequestAnim", requester, SendMessageOptions.DontRequireReceiver);
            float _delay = Mathf.Max(CloseDelay, requester.Duration);
            if (_destroy)
            {
                Invoke("DoDestroy", _delay);
            }
            else
            {
                Invoke("DoDisactive", _delay);
            }
            return _delay;
        }
        private void DoDestroy() 
        {
            Destroy(gameObject);
        }
        private void DoDisactive() 
        {
            gameObject.SetActive(false);
            // state becomes hiding only here, after the delay. Callers waiting for hiding
            // therefore wait out the close animation.
            state = WindowState.hiding;
        } 
		public override void  OpenWindow()
		{
            Invoke("DoOpen", OpenDelay);
		}
        public virtual void DoOpen()
        {
            // StartCoroutine cannot run on an inactive GameObject, so the object is activated
            // before Init is started.
            if (!gameObject.activeInHierarchy)
            {
                gameObject.SetActive(true);
            }
            // none means the desktop has never been initialized. Any other state skips Init and
            // shows at once.
            if (state == WindowState.none)
            {
                StartCoroutine(Init());
            }
            else
            {
                gameObject.SetActive(true);
                state = WindowState.showing;
            } 
            Invoke("ShowGift", GiftDelay);
        }
        protected void ShowGift() 
        {
            // Only positive gift types are shown.
            if (GiftType > 0)
            {
                DTRoot.ROOT.ShowSingleGift(GiftType);
            }
        }

		public void OpenDefaultWindow()
		{
			OpenSubwindow(defaultWin);
		}
        private SubWindow curWindow;
		public void OpenSubwindow(int _uid)
		{
            // Requesting the UID already open does nothing, and requesting 0 with nothing open
            // does nothing. Example: with sub-window 3 open, a request for 0 closes 3 and opens 0
            // only if a sub-window with UID 0 is registered.
            if (curWindow != null)
            {
                if (curWindow.UID == _uid)
                {
                    return;
                }
            }
            else
            {
                if (_uid == 0)
                {
                    return;
                }
            }
            if (!swaping)
            {
                swaping = true;
                StartCoroutine(SwapSubWindowSequence(_uid));
            }
		}
        private bool swaping = false;
		private IEnumerator<int> SwapSubWindowSequence(int _next)
		{
            if (curWindow != null)
            {
                curWindow.CloseWindow();
                while (curWindow != null && curWindow.state != WindowState.hiding)
                {
                    curWindow = null;
                    yield return 0;
                }
            }
            // An unregistered UID leaves no sub-window open.
            if (subWindows != null && subWindows.ContainsKey(_next))
            {
                curWindow = subWindows[_next];
            }
            else {
                curWindow = null;
            }
            if (curWindow != null)
            {
                curWindow.OpenWindow();
                while (curWindow.state != WindowState.showing)
                {
                    yield return 0;
                }

            }
            yield return 0;

            swaping = false;
		}

        /// <summary>
        /// Returns the first non-null result from the modules' own lookups in list order, or
        /// default(T) if the list is null or nothing matches.
        /// </summary>
        public T GetModuleByType<T>() where T : BUIBaseModule
        {
            if (UIModuleList != null)
            {
                foreach (BUIBaseModule _module in UIModuleList)
                {
                    if (_module.GetModuleWithType<T>() != null)
                    {
                        return _module.GetModuleWithType<T>();
                    }
                }
            }
            return default(T);
        }
        #region 实现WindowBehaviour的抽象方法

        public override void OnUIModuleCall(BUIBaseModule _Who,  string _Msg, int _HParam, int _LParam, object[] _Data)
        {
            
        }

        public override void OnModuleCall(BUIBaseModule _Who, string _Msg, int _HParam, int _LParam, object _Data)
        {
            
        }

        /// <summary>
        /// 将控件上的UI模块全部初始化
        /// </summary>
        public override void InitAllUIModule()
        {
            // Appends without clearing, and skips inactive children, so each call adds the found
            // modules again.
            if (UIModuleList == null)
            {
                UIModuleList = new List<BUIBaseModule>();
            }
            BUIBaseModule[] _mouldeList = GetComponentsInChildren<BUIBaseModule>();
            UIModuleList.AddRange(_mouldeList);
        }

        #endregion
        public void InitMappingNodeList()
        {
            BEventInitManager eventmanager = GetComponent<BEventInitManager>();
            // ReferenceEquals tests the raw reference and bypasses Unity's overloaded null
            // comparison.
            if (!object.ReferenceEquals(eventmanager, null))
            {
                eventmanager.InitEventMappingNodeList();
            }
        }
	}
}
