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

        public static string ServerBase
        {
            get
            {
                string s = Environment.GetEnvironmentVariable(ServerVariable);
                return (string.IsNullOrEmpty(s) ? DefaultServer : s).TrimEnd('/');
            }
        }

        /// <summary>Starts the game as the Unity player would: a fresh world, the scenes registered, sc_intro loaded.</summary>
        public static void Boot()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
            EngineLoop.Reset();
            Statics.Reset();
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
                    return null;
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
            GameObject best = null;
            foreach (GameObject go in ActiveObjects())
            {
                bool match = go.name == name || PathOf(go.transform).EndsWith("/" + name);
                if (!match) continue;
                if (best == null || Clickable(go) || !Clickable(best)) best = go;
            }
            return best;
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
            if (go == null) { EngineLoop.RunFrame(); return "nothing named " + name + " on screen"; }
            PointerEventData e = new PointerEventData(EventSystem.current) { position = ScreenPoint(go) };
            e.pointerPress = go;
            Handler<IPointerDownHandler>(go)?.OnPointerDown(e);
            Handler<IPointerUpHandler>(go)?.OnPointerUp(e);
            IPointerClickHandler click = Handler<IPointerClickHandler>(go);
            click?.OnPointerClick(e);
            EngineLoop.RunFrame();
            return click == null ? name + " has no click handler" : "";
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
            return b.ToString().TrimEnd('\n');
        }
        static void Dump(Transform t, int depth, StringBuilder b)
        {
            if (!t.gameObject.activeInHierarchy) return;
            StringBuilder line = new StringBuilder();
            Text text = t.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) line.Append(" \"").Append(text.text.Replace("\n", "\\n")).Append('"');
            Button button = t.GetComponent<Button>();
            if (button != null) line.Append(button.interactable ? " [button]" : " [button: not interactable]");
            Toggle toggle = t.GetComponent<Toggle>();
            if (toggle != null) line.Append(toggle.isOn ? " [toggle: on]" : " [toggle: off]");
            InputField input = t.GetComponent<InputField>();
            if (input != null) line.Append(" [input: \"").Append(input.text).Append("\"]");
            b.Append(' ', depth * 2).Append(t.name).Append(line).Append('\n');
            foreach (Transform child in t) Dump(child, depth + 1, b);
        }
    }
}
