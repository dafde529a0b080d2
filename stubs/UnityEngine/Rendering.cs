// Stand-in for Unity's renderers and render assets: Renderer, SpriteRenderer, MeshRenderer, TextMesh, Sprite, Texture, Texture2D, Font.
// Nothing is drawn; each keeps the state the scripts and views give it (sprite, colour, order, text...).
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft = 0, UpperCenter = 1, UpperRight = 2,
        MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5,
        LowerLeft = 6, LowerCenter = 7, LowerRight = 8,
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_Enabled = true;
        [SerializeField] private int m_SortingOrder;
        [SerializeField] private string m_SortingLayerName = "Default";

        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public int sortingOrder { get => m_SortingOrder; set => m_SortingOrder = value; }
        public string sortingLayerName { get => m_SortingLayerName; set => m_SortingLayerName = value; }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_FlipX;
        [SerializeField] private bool m_FlipY;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
        public bool flipX { get => m_FlipX; set => m_FlipX = value; }
        public bool flipY { get => m_FlipY; set => m_FlipY = value; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class TextMesh : Component
    {
        [SerializeField] private string m_Text = "";
        [SerializeField] private Font m_Font;
        [SerializeField] private int m_FontSize;
        [SerializeField] private float m_CharacterSize = 1f;
        [SerializeField] private TextAnchor m_Anchor = TextAnchor.UpperLeft;
        [SerializeField] private Color m_Color = Color.white;

        public string text { get => m_Text; set => m_Text = value; }
        public Font font { get => m_Font; set => m_Font = value; }
        public int fontSize { get => m_FontSize; set => m_FontSize = value; }
        public float characterSize { get => m_CharacterSize; set => m_CharacterSize = value; }
        public TextAnchor anchor { get => m_Anchor; set => m_Anchor = value; }
        public Color color { get => m_Color; set => m_Color = value; }
    }

    public class Font : Object
    {
    }

    public class Texture : Object
    {
        protected int m_Width;
        protected int m_Height;

        public int width => m_Width;
        public int height => m_Height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        /// <summary>
        /// Only the recorded size changes here, and true is always returned. Unity's Resize
        /// reallocates the texture, which leaves its pixels undefined.
        /// </summary>
        public bool Resize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            return true;
        }
    }

    public class Sprite : Object
    {
        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;          // in pixels from the rect's lower left corner
        private float m_PixelsPerUnit = 100f;

        private Sprite() { }

        public Texture2D texture => m_Texture;
        public Rect rect => m_Rect;
        /// <summary>
        /// This stub always returns rect. In Unity, textureRect can differ from rect for a sprite
        /// packed into an atlas.
        /// </summary>
        public Rect textureRect => m_Rect;
        public Vector2 pivot => m_Pivot;
        public float pixelsPerUnit => m_PixelsPerUnit;

        /// <summary>Local bounds in world units, centred as the pivot places the sprite.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0.2f);
                Vector3 center = new Vector3((m_Rect.width / 2f - m_Pivot.x) / m_PixelsPerUnit, (m_Rect.height / 2f - m_Pivot.y) / m_PixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }

        /// <summary>pivot is normalised (0.5, 0.5 = centre), as in Unity.</summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite s = new Sprite();
            s.m_Texture = texture;
            s.m_Rect = rect;
            s.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            s.m_PixelsPerUnit = pixelsPerUnit;
            if (texture != null) s.name = texture.name;
            return s;
        }

        /// <summary>A blank 100x100 pixel sprite (one world unit) with a centred pivot, for an image file of that name.</summary>
        public static Sprite CreatePlaceholder(string name)
        {
            Texture2D tex = new Texture2D(100, 100);
            tex.name = name;
            Sprite s = Create(tex, new Rect(0, 0, 100, 100), new Vector2(0.5f, 0.5f));
            s.name = name;
            return s;
        }
    }
}
