// What the Unity editor's scenes and prefabs would hold, made in code: objects, UI elements, table assets and the
// inspector links between components.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player
{
    public static class Build
    {
        /// <summary>A new object (under parent when given) carrying the components, in order.</summary>
        public static GameObject Go(string name, Transform parent, params Type[] components)
        {
            GameObject go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }
        public static T Add<T>(string name, Transform parent) where T : Component
        {
            return Go(name, parent, typeof(T)).GetComponent<T>();
        }
        public static GameObject Ui(string name, Transform parent, params Type[] components)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<RectTransform>();
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (Type t in components) go.AddComponent(t);
            return go;
        }
        public static T Ui<T>(string name, Transform parent) where T : Component
        {
            return Ui(name, parent, typeof(T)).GetComponent<T>();
        }
        public static Canvas Canvas(string name)
        {
            GameObject go = Ui(name, null, typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster));
            ((RectTransform)go.transform).sizeDelta = new Vector2(Screen.width, Screen.height);
            return go.GetComponent<Canvas>();
        }
        public static Text Text(string name, Transform parent, string text)
        {
            Text t = Ui<Text>(name, parent);
            t.text = text;
            return t;
        }
        /// <summary>A button whose OnClick the inspector wired to the given method.</summary>
        public static Button Button(string name, Transform parent, string label, UnityAction onClick)
        {
            Button b = Ui(name, parent, typeof(Image), typeof(Button)).GetComponent<Button>();
            if (label != null) Text("Text", b.transform, label);
            if (onClick != null) b.onClick.AddListener(onClick);
            return b;
        }

        public static TextAsset Table(string path)
        {
            return Resources.Load<TextAsset>(path);
        }

        /// <summary>
        /// Sets each table reader's Info (src/Resources/_tables/ReaderClass) and each unset TextAsset field
        /// (_tables/Class.Field) under root, where that table exists.
        /// </summary>
        public static void Tables(GameObject root)
        {
            foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
            {
                for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    {
                        if (f.FieldType != typeof(TextAsset) || f.GetValue(c) != null) continue;
                        TextAsset a = f.Name == "Info" && c is BCInfoReader ? Table("_tables/" + c.GetType().Name) : Table("_tables/" + c.GetType().Name + "." + f.Name);
                        if (a != null) f.SetValue(c, a);
                    }
            }
        }

        /// <summary>
        /// Links, as the inspector would, each unset serialized field of a component type to the component of that
        /// type on the same object or below it.
        /// </summary>
        public static void Link(GameObject root)
        {
            foreach (MonoBehaviour c in root.GetComponentsInChildren<MonoBehaviour>(true))
                foreach (FieldInfo f in SerializedFields(c.GetType()))
                {
                    if (!typeof(Component).IsAssignableFrom(f.FieldType) || (f.GetValue(c) as UnityEngine.Object) != null) continue;
                    Component found = c.GetComponentInChildren(f.FieldType, true);
                    if (found != null && found != c) f.SetValue(c, found);
                }
        }

        /// <summary>
        /// Gives each unset serialized field of an engine type (Text, Image, Button, GameObject, Transform ...) a
        /// blank child object named after the field, as a prefab's placeholder parts.
        /// </summary>
        public static void Blanks(Component c)
        {
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                Type t = f.FieldType;
                if (t.Assembly != typeof(GameObject).Assembly || (f.GetValue(c) as UnityEngine.Object) != null) continue;
                if (t == typeof(GameObject)) f.SetValue(c, Ui(f.Name, c.transform));
                else if (t == typeof(Transform) || t == typeof(RectTransform)) f.SetValue(c, Ui(f.Name, c.transform).transform);
                else if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract) f.SetValue(c, Ui(f.Name, c.transform, t).GetComponent(t));
            }
        }

        static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
        }
    }
}
