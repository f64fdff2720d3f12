// Stand-in for the Unity engine: UnityEngine.SceneManagement (scenes are built by code the player registers).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        internal int m_Handle;
        public int handle { get { return m_Handle; } }
        public string name { get { return SceneManager.NameOf(m_Handle); } }
        /// <summary>
        /// Unity gives the scene asset's path here, with folders and the .unity extension; this
        /// stub gives the bare name.
        /// </summary>
        public string path { get { return name; } }
        public bool IsValid() { return m_Handle != 0; }
        public int buildIndex { get { return EngineLoop.BuildIndexOf(SceneManager.NameOf(m_Handle)); } }
        public GameObject[] GetRootGameObjects() { return SceneManager.Roots(m_Handle); }
        public static bool operator ==(Scene a, Scene b) { return a.m_Handle == b.m_Handle; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Handle != b.m_Handle; }
        public override bool Equals(object o) { return o is Scene s && s.m_Handle == m_Handle; }
        public override int GetHashCode() { return m_Handle; }
    }

    public static class SceneManager
    {
        const int DontDestroyHandle = -1;
        static readonly Dictionary<int, string> s_Names = new Dictionary<int, string>();
        static readonly Dictionary<int, List<GameObject>> s_Roots = new Dictionary<int, List<GameObject>>();
        static int s_Next = 1;
        static Scene s_Active;
        static int s_Additive; // the scene an additive load is filling

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        static SceneManager() { ResetAll(); }
        internal static void ResetAll()
        {
            s_Names.Clear(); s_Roots.Clear(); s_Next = 1; s_Additive = 0;
            s_Names[DontDestroyHandle] = "DontDestroyOnLoad";
            s_Roots[DontDestroyHandle] = new List<GameObject>();
            BeginScene("Untitled");
            sceneLoaded = null; sceneUnloaded = null; activeSceneChanged = null;
        }
        internal static string NameOf(int h) { return s_Names.TryGetValue(h, out string n) ? n : null; }
        internal static bool IsLoaded(int h) { return s_Roots.ContainsKey(h); }
        internal static GameObject[] Roots(int h)
        {
            if (!s_Roots.TryGetValue(h, out List<GameObject> l)) return new GameObject[0];
            l.RemoveAll(g => g.m_Destroyed);
            return l.ToArray();
        }
        internal static void AddRoot(GameObject go, Scene s)
        {
            if (go.m_IsAsset) return;
            int h = s.m_Handle != 0 && s_Roots.ContainsKey(s.m_Handle) ? s.m_Handle : s_Active.m_Handle;
            go.m_Scene = new Scene { m_Handle = h };
            if (!s_Roots[h].Contains(go)) s_Roots[h].Add(go);
        }
        internal static void RemoveRoot(GameObject go)
        {
            foreach (List<GameObject> l in s_Roots.Values) l.Remove(go);
        }
        internal static void MoveToDontDestroy(GameObject root)
        {
            if (root.m_IsAsset || root.transform.parent != null) return;
            RemoveRoot(root);
            root.m_Scene = new Scene { m_Handle = DontDestroyHandle };
            s_Roots[DontDestroyHandle].Add(root);
        }
        internal static List<GameObject> RootsToUnload()
        {
            List<GameObject> r = new List<GameObject>();
            foreach (KeyValuePair<int, List<GameObject>> kv in s_Roots)
                if (kv.Key != DontDestroyHandle) r.AddRange(kv.Value);
            return r;
        }
        internal static void BeginScene(string name)
        {
            foreach (int h in new List<int>(s_Roots.Keys))
                if (h != DontDestroyHandle)
                {
                    s_Roots.Remove(h);
                    sceneUnloaded?.Invoke(new Scene { m_Handle = h });
                }
            int nh = s_Next++;
            s_Names[nh] = name;
            s_Roots[nh] = new List<GameObject>();
            Scene old = s_Active;
            s_Active = new Scene { m_Handle = nh };
            activeSceneChanged?.Invoke(old, s_Active);
        }
        internal static void BeginAdditiveScene(string name)
        {
            s_Additive = s_Next++;
            s_Names[s_Additive] = name;
            s_Roots[s_Additive] = new List<GameObject>();
        }
        internal static void EndAdditiveScene() { s_Additive = 0; }
        /// <summary>Where a new object goes: the scene an additive load is filling, else the active scene.</summary>
        internal static Scene NewObjectScene { get { return s_Additive != 0 ? new Scene { m_Handle = s_Additive } : s_Active; } }
        internal static void RaiseLoaded(string name, bool additive)
        {
            if (additive) sceneLoaded?.Invoke(GetSceneByName(name), LoadSceneMode.Additive);
            else sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
        }

        public static int sceneCount { get { int n = 0; foreach (int h in s_Roots.Keys) if (h != DontDestroyHandle) n++; return n; } }
        public static Scene GetActiveScene() { return s_Active; }
        public static bool SetActiveScene(Scene scene)
        {
            if (!s_Roots.ContainsKey(scene.m_Handle) || scene.m_Handle == DontDestroyHandle) return false;
            // Unity raises activeSceneChanged when the active scene changes here; this stub does
            // not, and only BeginScene raises it.
            s_Active = scene;
            return true;
        }
        public static Scene GetSceneAt(int index)
        {
            int i = 0;
            foreach (int h in s_Roots.Keys)
                if (h != DontDestroyHandle && i++ == index) return new Scene { m_Handle = h };
            throw new ArgumentException("Invalid scene index");
        }
        public static Scene GetSceneByName(string name)
        {
            foreach (int h in s_Roots.Keys)
                if (h != DontDestroyHandle && string.Equals(s_Names[h], name, StringComparison.OrdinalIgnoreCase)) return new Scene { m_Handle = h };
            return new Scene();
        }
        public static Scene GetSceneByPath(string scenePath)
        {
            // Unity matches the full asset path, but this stub drops the folders and the .unity
            // ending and looks the scene up by name, so scenes with the same name in different
            // folders are not told apart.
            string n = scenePath.Replace('\\', '/');
            int slash = n.LastIndexOf('/');
            if (slash >= 0) n = n.Substring(slash + 1);
            if (n.EndsWith(".unity")) n = n.Substring(0, n.Length - 6);
            return GetSceneByName(n);
        }
        public static void MoveGameObjectToScene(GameObject go, Scene scene)
        {
            if (go.transform.parent != null || !s_Roots.ContainsKey(scene.m_Handle)) return;
            RemoveRoot(go);
            go.m_Scene = scene;
            s_Roots[scene.m_Handle].Add(go);
        }

        public static void LoadScene(string sceneName) { EngineLoop.RequestScene(sceneName); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineLoop.RequestScene(sceneName, mode); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return EngineLoop.RequestScene(sceneName); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return EngineLoop.RequestScene(sceneName, mode); }
        public static bool UnloadScene(string sceneName)
        {
            Scene s = GetSceneByName(sceneName);
            if (!s.IsValid()) return false;
            foreach (GameObject go in Roots(s.m_Handle)) Object.DestroyImmediate(go);
            s_Roots.Remove(s.m_Handle);
            sceneUnloaded?.Invoke(s);
            if (s == s_Active)
                foreach (int h in s_Roots.Keys)
                    if (h != DontDestroyHandle) { SetActiveScene(new Scene { m_Handle = h }); break; }
            return true;
        }
        public static bool UnloadScene(Scene scene) { return UnloadScene(scene.name); }
        public static bool UnloadScene(int sceneBuildIndex)
        {
            foreach (int h in new List<int>(s_Roots.Keys))
                if (h != DontDestroyHandle && new Scene { m_Handle = h }.buildIndex == sceneBuildIndex) return UnloadScene(new Scene { m_Handle = h });
            return false;
        }
    }
}
