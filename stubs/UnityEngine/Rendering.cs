// Stand-in for Unity's rendering types (renderers, Material, Shader, Mesh, MeshFilter, textures, Sprite, Graphics): they hold their values; nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum MeshTopology { Triangles = 0, Quads = 2, Lines = 3, LineStrip = 4, Points = 5 }

    public sealed class Shader : Object
    {
        Shader(string name) { this.name = name; }
        static readonly Dictionary<string, Shader> s_Loaded = new Dictionary<string, Shader>();
        // Shaders are built into the player: any name finds one.
        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            Shader s;
            // Unity returns null for a name that has no shader; here every non-empty name gets a
            // cached Shader, so a lookup never fails.
            if (!s_Loaded.TryGetValue(name, out s)) s_Loaded[name] = s = new Shader(name);
            return s;
        }
    }

    public class Material : Object
    {
        Shader m_Shader;
        Dictionary<string, float> m_Floats = new Dictionary<string, float>();
        Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        Dictionary<string, Vector2> m_Scales = new Dictionary<string, Vector2>();

        internal Material() { name = ""; }
        public Material(Shader shader) { m_Shader = shader; name = ""; }
        public Material(Material source)
        {
            name = source.name;
            m_Shader = source.m_Shader;
            m_Floats = new Dictionary<string, float>(source.m_Floats);
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
            m_Scales = new Dictionary<string, Vector2>(source.m_Scales);
        }

        public Shader shader { get { return m_Shader; } set { m_Shader = value; } }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
        public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

        // A property exists once it has been given a value (the shader's own list is not known here).
        public bool HasProperty(string name)
        {
            return m_Floats.ContainsKey(name) || m_Colors.ContainsKey(name) || m_Textures.ContainsKey(name);
        }
        public void SetFloat(string name, float value) { m_Floats[name] = value; }
        public float GetFloat(string name) { float v; return m_Floats.TryGetValue(name, out v) ? v : 0f; }
        public void SetColor(string name, Color value) { m_Colors[name] = value; }
        public Color GetColor(string name) { Color v; return m_Colors.TryGetValue(name, out v) ? v : new Color(1f, 1f, 1f, 1f); }
        public void SetTexture(string name, Texture value) { m_Textures[name] = value; }
        public Texture GetTexture(string name) { Texture v; return m_Textures.TryGetValue(name, out v) ? v : null; }
        public void SetTextureOffset(string name, Vector2 value) { m_Offsets[name] = value; if (!m_Textures.ContainsKey(name)) m_Textures[name] = null; }
        public Vector2 GetTextureOffset(string name) { Vector2 v; return m_Offsets.TryGetValue(name, out v) ? v : Vector2.zero; }
        public void SetTextureScale(string name, Vector2 value) { m_Scales[name] = value; if (!m_Textures.ContainsKey(name)) m_Textures[name] = null; }
        public Vector2 GetTextureScale(string name) { Vector2 v; return m_Scales.TryGetValue(name, out v) ? v : Vector2.one; }
    }

    public class Texture : Object
    {
        internal int m_Width, m_Height;
        internal Texture() { }
        public virtual int width { get { return m_Width; } set { m_Width = value; } }
        public virtual int height { get { return m_Height; } set { m_Height = value; } }
    }

    public sealed class Texture2D : Texture
    {
        [NonSerialized] internal byte[] m_EncodedData;
        internal Texture2D() { }
        /// <summary>
        /// Only the size is stored: unlike Unity, no pixel buffer is created, and this class has no
        /// pixel reads or writes.
        /// </summary>
        public Texture2D(int width, int height) { m_Width = width; m_Height = height; }

        // Reads the pixel size from PNG or JPEG data (the image itself is kept, not decoded).
        internal bool LoadEncoded(byte[] data)
        {
            if (data == null || data.Length < 24) return false;
            if (data[0] == 0x89 && data[1] == 0x50 && data[2] == 0x4E && data[3] == 0x47)
            {
                m_Width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
                m_Height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
                m_EncodedData = data;
                return true;
            }
            if (data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length)
                {
                    if (data[i] != 0xFF) { i++; continue; }
                    byte marker = data[i + 1];
                    int len = (data[i + 2] << 8) | data[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        m_Height = (data[i + 5] << 8) | data[i + 6];
                        m_Width = (data[i + 7] << 8) | data[i + 8];
                        m_EncodedData = data;
                        return true;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }

    public class RenderTexture : Texture
    {
        internal RenderTexture() { }
        /// <summary>
        /// The depth argument is ignored here; Unity uses it as the bit count of the depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { m_Width = width; m_Height = height; }
        public static RenderTexture active { get; set; }
    }

    public static class Graphics
    {
        public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
    }

    public sealed class Sprite : Object
    {
        Texture2D m_Texture;
        Rect m_Rect;
        Vector2 m_Pivot;
        float m_PixelsPerUnit = 100f;

        internal Sprite() { }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            if (texture == null) return null;
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.m_PixelsPerUnit = pixelsPerUnit;
            s.name = "";
            return s;
        }

        public Texture2D texture { get { return m_Texture; } }
        public Rect rect { get { return m_Rect; } }
        public Vector2 pivot { get { return m_Pivot; } }
        public float pixelsPerUnit { get { return m_PixelsPerUnit; } }
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0f);
                Vector3 center = new Vector3((m_Rect.width * 0.5f - m_Pivot.x) / m_PixelsPerUnit, (m_Rect.height * 0.5f - m_Pivot.y) / m_PixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        List<int[]> m_SubMeshes = new List<int[]>();
        List<MeshTopology> m_Topologies = new List<MeshTopology>();

        public Mesh() { name = ""; }
        internal Mesh Copy()
        {
            Mesh m = new Mesh();
            m.name = name;
            m.m_Vertices = (Vector3[])m_Vertices.Clone();
            m.m_Normals = (Vector3[])m_Normals.Clone();
            m.m_UV = (Vector2[])m_UV.Clone();
            foreach (int[] s in m_SubMeshes) m.m_SubMeshes.Add((int[])s.Clone());
            m.m_Topologies.AddRange(m_Topologies);
            return m;
        }

        public Vector3[] vertices { get { return (Vector3[])m_Vertices.Clone(); } set { m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
        public Vector3[] normals { get { return (Vector3[])m_Normals.Clone(); } set { m_Normals = PerVertex(value, "normals") ?? m_Normals; } }
        public Vector2[] uv { get { return (Vector2[])m_UV.Clone(); } set { m_UV = PerVertex(value, "uv") ?? m_UV; } }
        /// <summary>
        /// This property is read-only here, but Unity's Mesh.triangles can also be assigned, so in
        /// this stub index data can only be set through SetIndices.
        /// </summary>
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                for (int i = 0; i < m_SubMeshes.Count; i++) if (m_Topologies[i] == MeshTopology.Triangles) all.AddRange(m_SubMeshes[i]);
                return all.ToArray();
            }
        }

        public void Clear() { m_Vertices = new Vector3[0]; m_Normals = new Vector3[0]; m_UV = new Vector2[0]; m_SubMeshes.Clear(); m_Topologies.Clear(); }
        public void SetVertices(List<Vector3> inVertices) { vertices = inVertices == null ? null : inVertices.ToArray(); }
        public void SetNormals(List<Vector3> inNormals) { normals = inNormals == null ? new Vector3[0] : inNormals.ToArray(); }
        /// <summary>
        /// Both SetUVs overloads store only channel 0, and a call for any other channel does
        /// nothing, while Unity keeps further channels as uv2 and onward.
        /// </summary>
        public void SetUVs(int channel, List<Vector2> uvs) { if (channel == 0) uv = uvs == null ? new Vector2[0] : uvs.ToArray(); }
        public void SetUVs(int channel, List<Vector3> uvs)
        {
            if (channel != 0) return;
            Vector2[] a = new Vector2[uvs == null ? 0 : uvs.Count];
            for (int i = 0; i < a.Length; i++) a[i] = new Vector2(uvs[i].x, uvs[i].y);
            uv = a;
        }
        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            if (indices == null) throw new ArgumentNullException("indices");
            foreach (int i in indices)
                if (i < 0 || i >= m_Vertices.Length) { Debug.LogError("Mesh.SetIndices: index " + i + " is out of bounds of the " + m_Vertices.Length + " vertices."); return; }
            while (m_SubMeshes.Count <= submesh) { m_SubMeshes.Add(new int[0]); m_Topologies.Add(MeshTopology.Triangles); }
            m_SubMeshes[submesh] = (int[])indices.Clone();
            m_Topologies[submesh] = topology;
        }

        // Unity rejects a per-vertex array whose length differs from the vertex count (an empty one clears it).
        T[] PerVertex<T>(T[] value, string what)
        {
            if (value == null || value.Length == 0) return new T[0];
            if (value.Length == m_Vertices.Length) return (T[])value.Clone();
            Debug.LogError("Mesh." + what + " is out of bounds. The supplied array needs to be the same size as the Mesh.vertices array.");
            return null;
        }
    }

    public sealed class MeshFilter : Component
    {
        Mesh m_Mesh;
        [NonSerialized] bool m_Owned;
        // Reading mesh gives this filter its own copy of a shared mesh, as Unity does.
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) { m_Mesh = new Mesh(); m_Owned = true; }
                else if (!m_Owned) { m_Mesh = m_Mesh.Copy(); m_Mesh.name = m_Mesh.name + " Instance"; m_Owned = true; }
                return m_Mesh;
            }
            set { m_Mesh = value; m_Owned = true; }
        }
    }

    public class Renderer : Component
    {
        bool m_Enabled = true;
        Material m_Material;
        [NonSerialized] bool m_MaterialOwned;
        string m_SortingLayerName = "Default";
        int m_SortingOrder;

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        // Reading material gives this renderer its own copy of the shared material, as Unity does.
        public Material material
        {
            get
            {
                if (m_Material == null) { m_Material = new Material(Shader.Find("Default")); m_MaterialOwned = true; }
                else if (!m_MaterialOwned) { m_Material = new Material(m_Material); m_Material.name = m_Material.name + " (Instance)"; m_MaterialOwned = true; }
                return m_Material;
            }
            set { m_Material = value; m_MaterialOwned = true; }
        }
        public string sortingLayerName { get { return m_SortingLayerName; } set { m_SortingLayerName = value ?? "Default"; } }
        public int sortingOrder { get { return m_SortingOrder; } set { m_SortingOrder = value; } }
    }

    public sealed class MeshRenderer : Renderer { }

    public sealed class SpriteRenderer : Renderer
    {
        Sprite m_Sprite;
        Color m_Color = new Color(1f, 1f, 1f, 1f);
        bool m_FlipX;
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
        public bool flipX { get { return m_FlipX; } set { m_FlipX = value; } }
    }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] m_Positions = new Vector3[0];
        public int positionCount { get { return m_Positions.Length; } set { Array.Resize(ref m_Positions, Math.Max(0, value)); } }
        public void SetVertexCount(int count) { positionCount = count; }
        public void SetPositions(Vector3[] positions)
        {
            if (positions == null) return;
            Array.Copy(positions, m_Positions, Math.Min(positions.Length, m_Positions.Length));
        }
    }
}
