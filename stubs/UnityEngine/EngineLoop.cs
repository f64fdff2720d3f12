// Stand-in for the Unity engine: the player loop. Not a Unity API: the start (player/) and the tests drive it.
// It runs the lifecycle in Unity's order (Awake/OnEnable on activation, Start before the first Update, FixedUpdate
// steps with physics, Update, Invoke, coroutines, LateUpdate, end of frame, Destroy), scene loads, prefabs (assets
// that run no lifecycle until instantiated) and registered resources. Time advances a fixed step a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Routine
        {
            public MonoBehaviour Owner;
            public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public IEnumerator Root;
            public string MethodName;
            public Coroutine Handle;
            public bool Done;
            public object Wait;      // null: next frame; WaitForSeconds; WaitForFixedUpdate; WaitForEndOfFrame; Coroutine; AsyncOperation
            public float Until;
            public int FrameAfter;
        }
        sealed class InvokeEntry { public MonoBehaviour Owner; public string Method; public float Due; public float Rate; }
        sealed class DestroyEntry { public Object Obj; public float Due; }
        sealed class Lifecycle
        {
            public MethodInfo Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy;
        }

        static readonly List<GameObject> s_Objects = new List<GameObject>();
        static readonly List<GameObject> s_Pending = new List<GameObject>();
        static readonly List<Routine> s_Routines = new List<Routine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<DestroyEntry> s_Destroys = new List<DestroyEntry>();
        static readonly Dictionary<Type, Lifecycle> s_Lifecycles = new Dictionary<Type, Lifecycle>();
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly List<string> s_SceneOrder = new List<string>();
        internal static readonly Dictionary<string, Object> s_Resources = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
        static int s_Suspend;
        static float s_FixedAccumulator;
        internal static float s_LevelLoadTime;
        static string s_PendingScene;
        static bool s_PendingAdditive;
        static AsyncOperation s_PendingOp;

        /// <summary>While true, new GameObjects are prefab assets: they belong to no scene and run no lifecycle.</summary>
        public static bool BuildingAsset;

        /// <summary>Raised after a scene's objects are built and awoken.</summary>
        public static event Action<string> SceneBuilt;

        // ---- set-up by the player ----
        public static void RegisterScene(string name, Action build)
        {
            if (!s_Scenes.ContainsKey(name)) s_SceneOrder.Add(name);
            s_Scenes[name] = build;
        }
        /// <summary>A registered scene's place in the build list (registration order), or -1.</summary>
        internal static int BuildIndexOf(string name) { return name == null ? -1 : s_SceneOrder.FindIndex(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)); }
        public static void RegisterResource(string path, Object asset) { s_Resources[NormalizePath(path)] = asset; }
        internal static string NormalizePath(string path) { return path.Replace('\\', '/').Trim('/'); }

        /// <summary>Builds a prefab asset: the objects made inside build belong to no scene and stay dormant.</summary>
        public static GameObject MakePrefab(string name, Action<GameObject> build)
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            try
            {
                GameObject go = new GameObject(name);
                build?.Invoke(go);
                return go;
            }
            finally { BuildingAsset = was; }
        }

        /// <summary>Forgets every object, scene, resource and timer, as a fresh player process would start.</summary>
        public static void Reset()
        {
            s_Objects.Clear(); s_Pending.Clear(); s_Routines.Clear(); s_Invokes.Clear(); s_Destroys.Clear();
            s_Scenes.Clear(); s_SceneOrder.Clear(); s_Resources.Clear(); s_Suspend = 0; s_FixedAccumulator = 0; s_PendingScene = null; s_PendingOp = null;
            BuildingAsset = false; SceneBuilt = null; s_Gui.Clear(); s_GuiPress = null;
            Time.s_Time = Time.s_DeltaTime = Time.s_UnscaledDeltaTime = Time.s_UnscaledTime = Time.s_FixedTime = Time.s_Realtime = 0f;
            Time.s_FrameCount = 0; Time.timeScale = 1f; Time.fixedDeltaTime = 0.02f; s_LevelLoadTime = 0;
            Application.targetFrameRate = -1;
            SceneManager.ResetAll();
            Input.ResetAll();
            Physics2D.ResetState();
            PlayerPrefs.Reload();
        }

        // ---- registry ----
        internal static void Register(GameObject go)
        {
            s_Objects.Add(go);
            if (!go.m_IsAsset) SceneManager.AddRoot(go, SceneManager.NewObjectScene);
            if (s_Suspend > 0) s_Pending.Add(go);
        }
        internal static IEnumerable<GameObject> LiveObjects()
        {
            s_Objects.RemoveAll(g => g.m_Destroyed);
            foreach (GameObject go in s_Objects.ToArray())
                if (go.IsLive) yield return go;
        }

        internal static void Suspend() { s_Suspend++; }
        internal static void Resume()
        {
            if (--s_Suspend > 0) return;
            while (s_Pending.Count > 0)
            {
                GameObject[] pending = s_Pending.ToArray();
                s_Pending.Clear();
                foreach (GameObject go in pending)
                    if (go.IsLive && go.activeInHierarchy) Activate(go);
            }
        }

        // ---- lifecycle ----
        static Lifecycle GetLifecycle(Type t)
        {
            if (s_Lifecycles.TryGetValue(t, out Lifecycle l)) return l;
            l = new Lifecycle
            {
                Awake = Find(t, "Awake"), OnEnable = Find(t, "OnEnable"), Start = Find(t, "Start"), Update = Find(t, "Update"),
                FixedUpdate = Find(t, "FixedUpdate"), LateUpdate = Find(t, "LateUpdate"), OnGUI = Find(t, "OnGUI"), OnDisable = Find(t, "OnDisable"), OnDestroy = Find(t, "OnDestroy")
            };
            s_Lifecycles[t] = l;
            return l;
        }
        static MethodInfo Find(Type t, string name)
        {
            foreach (MethodInfo m in Messages.Find(t, name))
                if (m.GetParameters().Length == 0) return m;
            return null;
        }
        static object Call(Component c, MethodInfo m)
        {
            if (m == null) return null;
            try { return m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        static void AwakeAndEnable(Component c)
        {
            if (c.m_Destroyed) return;
            Lifecycle l = GetLifecycle(c.GetType());
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (!mb.m_Awoken) { mb.m_Awoken = true; Call(c, l.Awake); }
                if (mb.m_Enabled && !mb.m_EnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy) { mb.m_EnableCalled = true; Call(c, l.OnEnable); }
            }
            else if (c is Behaviour b && b.m_Enabled) Call(c, l.OnEnable);
        }
        static void Disable(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (!mb.m_EnableCalled) return;
                mb.m_EnableCalled = false;
                Call(c, GetLifecycle(c.GetType()).OnDisable);
            }
            else if (c is Behaviour b && b.m_Enabled) Call(c, GetLifecycle(c.GetType()).OnDisable);
        }

        static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToArray()) AwakeAndEnable(c);
            foreach (Transform child in go.transform.m_Children.ToArray()) Activate(child.gameObject);
        }
        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                Disable(c);
                if (c is MonoBehaviour mb) StopRoutines(mb, r => true);
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                if (child.gameObject.m_ActiveSelf) Deactivate(child.gameObject);
        }

        internal static void ComponentAdded(Component c)
        {
            GameObject go = c.gameObject;
            if (!go.IsLive) return;
            if (s_Suspend > 0) { s_Pending.Add(go); return; }
            if (go.activeInHierarchy) AwakeAndEnable(c);
        }
        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (!go.IsLive) return;
            if (!active) { Deactivate(go); return; }
            if (s_Suspend > 0) { s_Pending.Add(go); return; }
            Activate(go);
        }
        internal static void EnabledChanged(Behaviour b)
        {
            GameObject go = b.gameObject;
            if (go == null || !go.IsLive) return;
            if (!b.m_Enabled) { if (b is MonoBehaviour mb0 ? mb0.m_EnableCalled : go.activeInHierarchy) { if (b is MonoBehaviour) Disable(b); else Call(b, GetLifecycle(b.GetType()).OnDisable); } return; }
            if (!go.activeInHierarchy) return;
            if (s_Suspend > 0) { s_Pending.Add(go); return; }
            AwakeAndEnable(b);
        }
        internal static void ParentChanged(GameObject go, bool wasActive, GameObject oldRoot)
        {
            bool now = go.activeInHierarchy;
            if (oldRoot.m_IsAsset != go.transform.root.gameObject.m_IsAsset)
            {
                if (go.IsLive && now) { if (s_Suspend > 0) s_Pending.Add(go); else Activate(go); }
                return;
            }
            if (wasActive != now) ActivationChanged(go, now);
        }

        // ---- destroy ----
        internal static void QueueDestroy(Object obj, float t) { s_Destroys.Add(new DestroyEntry { Obj = obj, Due = Time.time + t }); }
        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && go.IsLive) Deactivate(go);
                DestroyTree(go);
                if (go.transform.m_Parent != null) go.transform.m_Parent.m_Children.Remove(go.transform);
                else SceneManager.RemoveRoot(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (c.gameObject.IsLive) Disable(c);
                if (c is MonoBehaviour mb) { StopRoutines(mb, r => true); CancelInvokes(mb, null); if (mb.m_Awoken) Call(c, GetLifecycle(c.GetType()).OnDestroy); }
                c.m_Destroyed = true;
                c.gameObject.m_Components.Remove(c);
            }
            else obj.m_Destroyed = true;
        }
        static void DestroyTree(GameObject go)
        {
            foreach (Transform child in go.transform.m_Children.ToArray()) DestroyTree(child.gameObject);
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    StopRoutines(mb, r => true);
                    CancelInvokes(mb, null);
                    if (mb.m_Awoken && go.IsLive) Call(c, GetLifecycle(c.GetType()).OnDestroy);
                }
                c.m_Destroyed = true;
            }
            go.m_Destroyed = true;
        }

        // ---- coroutines ----
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator e, string methodName)
        {
            Routine r = new Routine { Owner = owner, Root = e, MethodName = methodName };
            r.Handle = new Coroutine(r);
            r.Stack.Push(e);
            s_Routines.Add(r);
            Step(r);
            return r.Handle;
        }
        internal static void StopRoutines(MonoBehaviour owner, Predicate<Routine> which)
        {
            foreach (Routine r in s_Routines.ToArray())
                if (r.Owner == (object)owner && !r.Done && which(r)) { r.Done = true; s_Routines.Remove(r); }
        }
        static void Step(Routine r)
        {
            while (!r.Done)
            {
                IEnumerator top = r.Stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(r); return; }
                if (r.Done) return;
                if (!more)
                {
                    r.Stack.Pop();
                    if (r.Stack.Count == 0) { Finish(r); return; }
                    continue;
                }
                object y = top.Current;
                r.FrameAfter = Time.frameCount;
                if (y is IEnumerator nested && !(y is Coroutine)) { r.Stack.Push(nested); continue; }
                r.Wait = y;
                if (y is WaitForSeconds ws) r.Until = Time.time + ws.m_Seconds;
                return;
            }
        }
        static void Finish(Routine r) { r.Done = true; s_Routines.Remove(r); }
        static bool Ready(Routine r, int phase)
        {
            // phase 0: after Update, 1: after a fixed step, 2: end of frame
            object w = r.Wait;
            if (w is WaitForFixedUpdate) return phase == 1;
            if (w is WaitForEndOfFrame) return phase == 2;
            if (phase != 0 || Time.frameCount <= r.FrameAfter) return false;
            if (w is WaitForSeconds) return Time.time >= r.Until;
            if (w is Coroutine c) return c.IsDone;
            if (w is AsyncOperation op) return op.isDone;
            return true;
        }
        static void RunRoutines(int phase)
        {
            foreach (Routine r in s_Routines.ToArray())
            {
                if (r.Done) continue;
                if (r.Owner == null) { Finish(r); continue; }
                if (Ready(r, phase)) Step(r);
            }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float rate)
        {
            s_Invokes.Add(new InvokeEntry { Owner = owner, Method = method, Due = Time.time + Math.Max(0f, time), Rate = rate });
        }
        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }
        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return s_Invokes.Exists(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }
        static void RunInvokes()
        {
            foreach (InvokeEntry i in s_Invokes.ToArray())
            {
                if (!s_Invokes.Contains(i)) continue;
                if (i.Owner == null) { s_Invokes.Remove(i); continue; }
                if (Time.time < i.Due) continue;
                if (i.Rate > 0f) i.Due += i.Rate; else s_Invokes.Remove(i);
                if (i.Owner.gameObject.activeInHierarchy || i.Rate <= 0f) Messages.Invoke(i.Owner, i.Method, null, false);
            }
        }

        // ---- frames ----
        static List<MonoBehaviour> ActiveBehaviours()
        {
            List<MonoBehaviour> r = new List<MonoBehaviour>();
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components)
                    if (c is MonoBehaviour mb && mb.m_Enabled && mb.m_Awoken && !mb.m_Destroyed) r.Add(mb);
            }
            return r;
        }
        static void RunStarts()
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (mb.m_Started || !mb.isActiveAndEnabled) continue;
                mb.m_Started = true;
                object r = Call(mb, GetLifecycle(mb.GetType()).Start);
                if (r is IEnumerator e && mb.gameObject.activeInHierarchy) StartRoutine(mb, e, "Start");
            }
        }
        static void RunPhase(Func<Lifecycle, MethodInfo> pick)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours())
            {
                if (!mb.m_Started || !mb.isActiveAndEnabled) continue;
                MethodInfo m = pick(GetLifecycle(mb.GetType()));
                if (m != null) Call(mb, m);
            }
        }

        /// <summary>Runs one frame: one step of 1/targetFrameRate seconds (30 a second by default).</summary>
        public static void RunFrame()
        {
            ProcessSceneLoad();
            int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 30;
            float step = 1f / fps;
            Time.s_FrameCount++;
            // Every frame here lasts exactly one step of 1/fps seconds, the unscaled and real-time
            // clocks included, unlike Unity, which measures how long the last frame took; at 30
            // frames a second, 60 frames add 2 seconds to each clock.
            Time.s_UnscaledDeltaTime = step;
            Time.s_UnscaledTime += step;
            Time.s_Realtime += step;
            Time.s_DeltaTime = step * Time.timeScale;
            Time.s_Time += Time.s_DeltaTime;

            s_FixedAccumulator += Time.s_DeltaTime;
            while (s_FixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                Time.s_FixedTime += Time.fixedDeltaTime;
                Time.s_InFixed = true;
                try
                {
                    RunStarts();
                    RunPhase(l => l.FixedUpdate);
                    Physics2D.Simulate(Time.fixedDeltaTime);
                    RunRoutines(1);
                }
                finally { Time.s_InFixed = false; }
            }
            Time.s_FixedTime = Math.Max(Time.s_FixedTime, Time.s_Time - s_FixedAccumulator);

            RunStarts();
            RunPhase(l => l.Update);
            RunInvokes();
            RunRoutines(0);
            RunPhase(l => l.LateUpdate);
            s_Gui.Clear();
            // OnGUI runs once a frame here, unlike Unity, which calls it at least for a layout and
            // a repaint event and once more for each input event.
            RunPhase(l => l.OnGUI);
            RunRoutines(2);
            foreach (DestroyEntry d in s_Destroys.ToArray())
                if (Time.time >= d.Due) { s_Destroys.Remove(d); DestroyNow(d.Obj); }
            Input.EndFrame();
        }
        public static void RunFrames(int count) { for (int i = 0; i < count; i++) RunFrame(); }
        /// <summary>Runs frames until that much scaled game time has passed (at least one frame).</summary>
        public static void RunSeconds(float seconds)
        {
            float end = Time.s_Time + seconds;
            int guard = 0;
            do { RunFrame(); } while ((Time.s_Time < end - 1e-5f || Time.timeScale == 0f && guard == 0) && ++guard < 1000000 && Time.timeScale > 0f);
        }

        // ---- immediate-mode GUI ----
        static readonly List<string> s_Gui = new List<string>();
        static string s_GuiPress;
        /// <summary>What the last OnGUI pass drew, a line a control ("button: V", "label: text").</summary>
        public static IList<string> GuiShown { get { return s_Gui.AsReadOnly(); } }
        /// <summary>Presses the immediate-mode button showing text: it answers true in the next OnGUI pass. False when the
        /// last pass drew no such button.</summary>
        public static bool PressGuiButton(string text)
        {
            if (!s_Gui.Contains("button: " + text)) return false;
            s_GuiPress = text;
            return true;
        }
        internal static void GuiDraw(string kind, string text) { s_Gui.Add(kind + ": " + text); }
        internal static bool GuiButton(string text)
        {
            GuiDraw("button", text);
            if (s_GuiPress != text) return false;
            s_GuiPress = null;
            return true;
        }

        // ---- the application ----
        /// <summary>The application goes to the background (true) or comes back (false): OnApplicationPause(pause) to every active behaviour.</summary>
        public static void ApplicationPause(bool pause)
        {
            foreach (MonoBehaviour mb in ActiveBehaviours()) Messages.Invoke(mb, "OnApplicationPause", pause, true);
        }
        /// <summary>The application quits: OnApplicationQuit to every active behaviour, then every object is destroyed (OnDisable,
        /// OnDestroy) and PlayerPrefs are saved.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in ActiveBehaviours()) Messages.Invoke(mb, "OnApplicationQuit", null, false);
            foreach (GameObject go in LiveObjects())
                if (go.transform.parent == null) DestroyNow(go);
            PlayerPrefs.Save();
        }

        // ---- scenes ----
        internal static AsyncOperation RequestScene(string name, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!s_Scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return null;
            }
            s_PendingScene = name;
            s_PendingAdditive = mode == LoadSceneMode.Additive;
            s_PendingOp = new AsyncOperation();
            // Progress jumps to 0.9 at once, and the scene is built at the start of the next
            // RunFrame once allowSceneActivation is on, unlike Unity, which loads over several
            // frames while progress climbs.
            s_PendingOp.m_Progress = 0.9f;
            return s_PendingOp;
        }
        /// <summary>Loads a registered scene now (the player's first scene).</summary>
        public static void LoadSceneNow(string name)
        {
            RequestScene(name);
            ProcessSceneLoad();
        }
        static void ProcessSceneLoad()
        {
            if (s_PendingScene == null || (s_PendingOp != null && !s_PendingOp.allowSceneActivation)) return;
            string name = s_PendingScene;
            AsyncOperation op = s_PendingOp;
            bool additive = s_PendingAdditive;
            s_PendingScene = null; s_PendingOp = null; s_PendingAdditive = false;
            if (additive) SceneManager.BeginAdditiveScene(name); // the loaded scenes stay; the new one is filled beside them
            else
            {
                foreach (GameObject root in SceneManager.RootsToUnload())
                    DestroyNow(root);
                SceneManager.BeginScene(name);
                s_LevelLoadTime = Time.s_Time;
            }
            Suspend();
            try { s_Scenes[name](); }
            finally { SceneManager.EndAdditiveScene(); Resume(); }
            op?.Complete();
            SceneManager.RaiseLoaded(name, additive);
            SceneBuilt?.Invoke(name);
        }
    }
}
