// Stand-in for the Unity engine: immediate-mode GUI (GUI, GUILayout) and RectTransformUtility. The engine calls OnGUI
// once a frame (after LateUpdate); the controls a pass draws are kept as text for the player (EngineLoop.GuiShown), and
// a button the player presses (EngineLoop.PressGuiButton) answers true in the next pass.
using System;

namespace UnityEngine
{
    /// <summary>
    /// GUI and GUILayout controls only report to EngineLoop, layout calls do nothing, and layout
    /// options are empty objects.
    /// </summary>
    public sealed class GUILayoutOption { internal GUILayoutOption() { } }

    public static class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static bool Button(Rect position, string text) { return EngineLoop.GuiButton(text); }
        public static void Label(Rect position, string text) { EngineLoop.GuiDraw("label", text); }
    }

    public static class GUILayout
    {
        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static bool Button(string text, params GUILayoutOption[] options) { return EngineLoop.GuiButton(text); }
        public static void Label(string text, params GUILayoutOption[] options) { EngineLoop.GuiDraw("label", text); }
        /// <summary>
        /// Returns the text it was given, so the field never changes, while Unity's TextField
        /// returns what the user typed.
        /// </summary>
        public static string TextField(string text, params GUILayoutOption[] options) { EngineLoop.GuiDraw("field", text); return text; }
        public static void Space(float pixels) { }
        public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(); }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }
        static Vector3 ScreenToWorld(RectTransform rect, Vector2 screenPoint, Camera cam)
        {
            if (cam == null) return new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
            Vector3 w = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
            w.z = rect.position.z;
            return w;
        }
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = ScreenToWorld(rect, screenPoint, cam);
            return true;
        }
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = rect.InverseTransformPoint(ScreenToWorld(rect, screenPoint, cam));
            return true;
        }
    }
}
