// The Unity player's part: registers the scenes and prefabs, loads sc_intro and runs frames; typed commands stand in
// for the touch screen (tap, drag, key) and the eye (screen).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Player
{
    public static class GamePlayer
    {
        /// <summary>The environment variable holding the game server's base address.</summary>
        public const string ServerVariable = "GAME_SERVER";
        public const string DefaultServer = "http://127.0.0.1:8642";

        static GameServer.Server s_Server;

        /// <summary>GAME_SERVER when set, else the stand-in server this process started (stubs/GameServer).</summary>
        public static string ServerBase
        {
            get
            {
                string s = Environment.GetEnvironmentVariable(ServerVariable);
                return (string.IsNullOrEmpty(s) ? (s_Server != null ? s_Server.Base : DefaultServer) : s).TrimEnd('/');
            }
        }

        /// <summary>Starts the game as the Unity player would: a fresh world, the scenes registered, sc_intro loaded.</summary>
        public static void Boot()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
            EngineLoop.Reset();
            Statics.Reset();
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(ServerVariable)))
            {
                if (s_Server == null) s_Server = GameServer.Server.Start(GameServer.Server.DefaultPort);
                s_Server.Open(System.IO.Path.Combine(Application.persistentDataPath, "GameServer"), Resources.RootPath);
            }
            Physics2D.gravity = Vector2.zero;
            Scenes.Register();
            EngineLoop.LoadSceneNow("sc_intro");
            EngineLoop.RunFrame();
        }

        /// <summary>Runs one typed command; returns what it prints, or null for quit.</summary>
        public static string Execute(string line)
        {
            string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return "";
            switch (w[0].ToLowerInvariant())
            {
                case "quit":
                case "exit":
                    EngineLoop.Quit();
                    return null;
                case "pause":
                case "resume":
                    EngineLoop.ApplicationPause(w[0].ToLowerInvariant() == "pause");
                    EngineLoop.RunFrame();
                    return "";
                case "screen":
                    EngineLoop.RunFrame();
                    return Screen();
                case "wait":
                    EngineLoop.RunSeconds(w.Length > 1 ? float.Parse(w[1], CultureInfo.InvariantCulture) : 1f);
                    return "";
                case "tap":
                    return w.Length > 1 ? Tap(string.Join(" ", w, 1, w.Length - 1)) : "usage: tap NAME";
                case "drag":
                    if (w.Length < 4) return "usage: drag NAME DX DY";
                    return Drag(w[1], float.Parse(w[2], CultureInfo.InvariantCulture), float.Parse(w[3], CultureInfo.InvariantCulture));
                case "type":
                    return w.Length > 2 ? Type(w[1], string.Join(" ", w, 2, w.Length - 2)) : "usage: type NAME TEXT";
                case "key":
                    if (w.Length < 2 || !Enum.TryParse(w[1], true, out KeyCode key)) return "unknown key";
                    Input.PressKey(key);
                    EngineLoop.RunFrame();
                    Input.ReleaseKey(key);
                    EngineLoop.RunFrame();
                    return "";
                default:
                    return "unknown command: " + w[0];
            }
        }

        // ---- finding what is on screen ----
        static IEnumerable<GameObject> ActiveObjects()
        {
            foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
                yield return go;
        }
        static string PathOf(Transform t)
        {
            return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
        }
        static bool Clickable(GameObject go)
        {
            return go.GetComponent<IPointerClickHandler>() != null || go.GetComponent<IPointerDownHandler>() != null;
        }

        /// <summary>The active object named name (or whose path ends with name); a clickable one wins, the last drawn first.</summary>
        public static GameObject Find(string name)
        {
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out int nth)) return FindNth(name.Substring(0, hash), nth);
            GameObject best = null;
            foreach (GameObject go in ActiveObjects())
            {
                bool match = go.name == name || PathOf(go.transform).EndsWith("/" + name);
                if (!match) continue;
                if (best == null || Clickable(go) || !Clickable(best)) best = go;
            }
            return best;
        }

        /// <summary>NAME#N: the N-th (from 1) active object of that name or path, in screen order.</summary>
        static GameObject FindNth(string name, int nth)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in ActiveObjects())
                if (go.transform.parent == null) Collect(go.transform, name, found);
            return nth >= 1 && nth <= found.Count ? found[nth - 1] : null;
        }
        static void Collect(Transform t, string name, List<GameObject> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            if (t.name == name || PathOf(t).EndsWith("/" + name)) found.Add(t.gameObject);
            foreach (Transform child in t) Collect(child, name, found);
        }

        /// <summary>Typing into an input field: it gets the focus, the text, and the end of editing.</summary>
        public static string Type(string name, string text)
        {
            GameObject go = Find(name);
            InputField input = go != null ? go.GetComponentInParent<InputField>() : null;
            if (input == null) { EngineLoop.RunFrame(); return "nothing named " + name + " on screen"; }
            input.ActivateInputField();
            input.text = text;
            input.DeactivateInputField();
            EngineLoop.RunFrame();
            return "";
        }

        static T Handler<T>(GameObject go) where T : class
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                T h = t.GetComponent<T>();
                if (h != null && (!(h is Behaviour b) || b.isActiveAndEnabled)) return h;
            }
            return null;
        }

        /// <summary>A touch on the object: pointer down, up and click, to the handlers on it or its parents.</summary>
        public static string Tap(string name)
        {
            GameObject go = Find(name);
            Vector2 point = go != null ? ScreenPoint(go) : Vector2.zero;
            if (go == null && EngineLoop.PressGuiButton(name)) { EngineLoop.RunFrame(); return ""; } // an OnGUI button
            if (go == null) go = FindLink(name, out point);                                            // a link's words
            if (go == null) { EngineLoop.RunFrame(); return "nothing named " + name + " on screen"; }
            PointerEventData e = new PointerEventData(EventSystem.current) { position = point };
            e.pointerPress = go;
            Handler<IPointerDownHandler>(go)?.OnPointerDown(e);
            Handler<IPointerUpHandler>(go)?.OnPointerUp(e);
            IPointerClickHandler click = Handler<IPointerClickHandler>(go);
            click?.OnPointerClick(e);
            EngineLoop.RunFrame();
            return click == null && Handler<IPointerDownHandler>(go) == null ? name + " has no click handler" : "";
        }

        /// <summary>The active hyperlink text showing a link with these words, and the point of the words.</summary>
        static GameObject FindLink(string words, out Vector2 point)
        {
            point = Vector2.zero;
            foreach (GameObject go in ActiveObjects())
            {
                LinkImageText text = go.GetComponent<LinkImageText>();
                if (text == null || !text.isActiveAndEnabled) continue;
                foreach (LinkImageText.HrefInfo link in text.Links)
                    if (link.name == words) { point = text.PointOf(link); return go; }
            }
            return null;
        }

        /// <summary>A drag on the object by (dx, dy) screen pixels, over a few frames.</summary>
        public static string Drag(string name, float dx, float dy)
        {
            GameObject go = Find(name);
            if (go == null) { EngineLoop.RunFrame(); return "nothing named " + name + " on screen"; }
            Vector2 start = ScreenPoint(go);
            PointerEventData e = new PointerEventData(EventSystem.current) { position = start, pressPosition = start };
            Handler<IPointerDownHandler>(go)?.OnPointerDown(e);
            Handler<IBeginDragHandler>(go)?.OnBeginDrag(e);
            Input.mousePosition = start;
            Input.SetMouseButton(0, true);
            EngineLoop.RunFrame(); // the finger rests on the start point for a frame before it moves
            const int steps = 10;
            for (int i = 1; i <= steps; i++)
            {
                Vector2 p = start + new Vector2(dx, dy) * i / steps;
                e.delta = p - e.position;
                e.position = p;
                Input.mousePosition = p;
                Handler<IDragHandler>(go)?.OnDrag(e);
                EngineLoop.RunFrame();
            }
            Handler<IEndDragHandler>(go)?.OnEndDrag(e);
            Handler<IPointerUpHandler>(go)?.OnPointerUp(e);
            Input.SetMouseButton(0, false);
            EngineLoop.RunFrame();
            return "";
        }

        static Vector2 ScreenPoint(GameObject go)
        {
            Vector3 p = go.transform.position;
            if (go.GetComponentInParent<Canvas>() == null && Camera.main != null) p = Camera.main.WorldToScreenPoint(p);
            return new Vector2(p.x, p.y);
        }

        /// <summary>The active objects under the current canvases, with the texts they show and their buttons.</summary>
        public static string Screen()
        {
            StringBuilder b = new StringBuilder();
            foreach (GameObject go in ActiveObjects())
                if (go.transform.parent == null && go.GetComponent<Canvas>() != null) Dump(go.transform, 0, b);
            if (EngineLoop.GuiShown.Count > 0) b.Append("GUI\n");                       // what OnGUI drew
            foreach (string control in EngineLoop.GuiShown) b.Append("  ").Append(control.Replace("\n", "\\n")).Append('\n');
            return b.ToString().TrimEnd('\n');
        }
        static void Dump(Transform t, int depth, StringBuilder b)
        {
            if (!t.gameObject.activeInHierarchy) return;
            StringBuilder line = new StringBuilder();
            Text text = t.GetComponent<Text>();
            string shown = text is LinkImageText link ? link.OutputText : text?.text; // a link shows its text, not its markup
            if (text != null && text.enabled && !string.IsNullOrEmpty(shown)) line.Append(" \"").Append(shown.Replace("\n", "\\n")).Append('"');
            Button button = t.GetComponent<Button>();
            if (button != null) line.Append(!button.enabled ? " [button: disabled]" : button.interactable ? " [button]" : " [button: not interactable]");
            Toggle toggle = t.GetComponent<Toggle>();
            if (toggle != null) line.Append(toggle.isOn ? " [toggle: on]" : " [toggle: off]");
            InputField input = t.GetComponent<InputField>();
            if (input != null) line.Append(" [input: \"").Append(input.text).Append("\"]");
            b.Append(' ', depth * 2).Append(t.name).Append(line).Append('\n');
            foreach (Transform child in t) Dump(child, depth + 1, b);
        }
    }
}
