// Stand-in for Unity UI graphics (UnityEngine.UI): Graphic, MaskableGraphic, Text, Image, RawImage. They hold what they show; nothing is drawn.
using System;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        static Material s_DefaultUI;
        [SerializeField] protected Material m_Material;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        protected Graphic() { }

        public static Material defaultGraphicMaterial
        {
            get
            {
                if (s_DefaultUI == null) s_DefaultUI = new Material(Shader.Find("UI/Default")) { name = "Default UI Material" };
                return s_DefaultUI;
            }
        }
        public virtual Material defaultMaterial { get { return defaultGraphicMaterial; } }
        public virtual Material material { get { return m_Material != null ? m_Material : defaultMaterial; } set { m_Material = value; } }
        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        // Graphic itself has no natural size; Image and RawImage take theirs from the picture.
        public virtual void SetNativeSize() { }
    }

    public abstract class MaskableGraphic : Graphic
    {
        protected MaskableGraphic() { }
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        [SerializeField] Font m_Font;
        [SerializeField] int m_FontSize = 14;
        [SerializeField] FontStyle m_FontStyle = FontStyle.Normal;
        [SerializeField] TextAnchor m_Alignment = TextAnchor.UpperLeft;

        protected Text() { }

        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font { get { return m_Font; } set { m_Font = value; } }
        public int fontSize { get { return m_FontSize; } set { m_FontSize = value; } }
        public FontStyle fontStyle { get { return m_FontStyle; } set { m_FontStyle = value; } }
        public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }

        [SerializeField] Sprite m_Sprite;
        [SerializeField] Type m_Type = Type.Simple;
        [SerializeField] float m_FillAmount = 1f;

        protected Image() { }

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Type type { get { return m_Type; } set { m_Type = value; } }
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

        // The sprite's pixel size, at the canvas's default 100 reference pixels per unit.
        public override void SetNativeSize()
        {
            if (m_Sprite == null || rectTransform == null) return;
            float scale = m_Sprite.pixelsPerUnit > 0f ? 100f / m_Sprite.pixelsPerUnit : 1f;
            rectTransform.anchorMax = rectTransform.anchorMin;
            rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width * scale, m_Sprite.rect.height * scale);
        }
    }

    /// <summary>
    /// This stub does not override SetNativeSize, so the call changes nothing, unlike Unity, which
    /// sizes the rect to the texture scaled by uvRect.
    /// </summary>
    public class RawImage : MaskableGraphic
    {
        [SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);

        protected RawImage() { }

        public Rect uvRect { get { return m_UVRect; } set { m_UVRect = value; } }
    }
}
