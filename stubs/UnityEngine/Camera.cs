// Stand-in for UnityEngine.Camera: holds its settings and converts between screen, viewport and world space (orthographic or perspective).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Camera : Behaviour
    {
        public bool orthographic;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float depth;
        Rect m_Rect = new Rect(0f, 0f, 1f, 1f);

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.CompareTag("MainCamera")) return c;
                return null;
            }
        }
        // Every enabled camera in the scene, in drawing order (depth).
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> r = new List<Camera>();
                foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.isActiveAndEnabled) r.Add(c);
                r.Sort((a, b) => a.depth.CompareTo(b.depth));
                return r.ToArray();
            }
        }

        public Rect rect { get { return m_Rect; } set { m_Rect = value; } }
        public Rect pixelRect { get { return new Rect(m_Rect.x * Screen.width, m_Rect.y * Screen.height, pixelWidth, pixelHeight); } }
        public int pixelWidth { get { return Math.Max(1, (int)Math.Round(m_Rect.width * Screen.width)); } }
        public int pixelHeight { get { return Math.Max(1, (int)Math.Round(m_Rect.height * Screen.height)); } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        // Half the view's extent (world units) at distance z in front of the camera.
        void HalfExtents(float z, out float hw, out float hh)
        {
            hh = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            hw = hh * aspect;
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Transform t = transform;
            float hw, hh;
            HalfExtents(position.z, out hw, out hh);
            return t.position + t.right * ((position.x - 0.5f) * 2f * hw) + t.up * ((position.y - 0.5f) * 2f * hh) + t.forward * position.z;
        }
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 d = position - t.position;
            float z = Vector3.Dot(d, t.forward);
            float hw, hh;
            HalfExtents(z, out hw, out hh);
            if (hw == 0f || hh == 0f) return new Vector3(0.5f, 0.5f, z);
            return new Vector3(Vector3.Dot(d, t.right) / (2f * hw) + 0.5f, Vector3.Dot(d, t.up) / (2f * hh) + 0.5f, z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3((position.x - p.x) / p.width, (position.y - p.y) / p.height, position.z);
        }
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect p = pixelRect;
            return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
    }
}
