// Stand-in for UnityEngine rendering types (not the real library): cameras with orthographic/perspective screen<->world maths, renderers holding fields, textures with real pixels.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Cameras start orthographic here, unlike a Camera added in Unity, which starts in
        /// perspective.
        /// </summary>
        public bool orthographic = true;
        public float orthographicSize = 5f, fieldOfView = 60f;
        public Color backgroundColor = Color.black;
        public Rect rect = new Rect(0, 0, 1, 1);
        public RenderTexture targetTexture;
        float? aspectSet;
        public float aspect { get => aspectSet ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f); set => aspectSet = value; }
        public int pixelWidth => (int)(rect.width * (targetTexture ? targetTexture.width : Screen.width));
        public int pixelHeight => (int)(rect.height * (targetTexture ? targetTexture.height : Screen.height));

        /// <summary>
        /// If no enabled camera is tagged MainCamera, this falls back to the first enabled camera,
        /// whereas Unity's Camera.main returns null.
        /// </summary>
        public static Camera main
        {
            get
            {
                var all = allCameras;
                foreach (var c in all) if (c.CompareTag("MainCamera")) return c;
                return all.Length > 0 ? all[0] : null;
            }
        }
        public static Camera[] allCameras =>
            Array.FindAll(Object.FindObjectsOfType<Camera>(), c => c.enabled);

        // half extents of the view at distance z along the camera's forward
        Vector2 Half(float z)
        {
            float h = orthographic ? orthographicSize : Mathf.Abs(z) * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var h = Half(v.z);
            var local = new Vector3((v.x * 2 - 1) * h.x, (v.y * 2 - 1) * h.y, v.z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            var h = Half(local.z);
            return new Vector3(h.x == 0 ? 0.5f : local.x / h.x * 0.5f + 0.5f, h.y == 0 ? 0.5f : local.y / h.y * 0.5f + 0.5f, local.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 s) =>
            new Vector3((s.x - rect.x * Screen.width) / Mathf.Max(1, pixelWidth), (s.y - rect.y * Screen.height) / Mathf.Max(1, pixelHeight), s.z);
        public Vector3 ViewportToScreenPoint(Vector3 v) =>
            new Vector3(rect.x * Screen.width + v.x * pixelWidth, rect.y * Screen.height + v.y * pixelHeight, v.z);
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
        public Vector3 WorldToScreenPoint(Vector3 p) => ViewportToScreenPoint(WorldToViewportPoint(p));
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material mat;
        /// <summary>
        /// The first read builds a blank material with no shader, whereas Unity returns a
        /// per-renderer copy of the shared material.
        /// </summary>
        public Material material { get => mat ??= new Material((Shader)null); set => mat = value; }
    }
    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshFilter : Component
    {
        Mesh m;
        public Mesh mesh { get => m ??= new Mesh(); set => m = value; }
    }
    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Vector2[] uv = new Vector2[0];
        public int[] triangles = new int[0];
        public Color[] colors = new Color[0];
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Rect, pivot and pixelsPerUnit are dropped here. Unity's Sprite keeps them and exposes
        /// them as properties.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { texture = texture, name = texture ? texture.name : "" };
    }

    public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
    public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, Default = 7 }

    public class Texture : Object
    {
        internal Color[] px;
        internal int w, h;
        /// <summary>
        /// Setting width or height here reallocates the pixels as transparent black. In Unity,
        /// setting these on a Texture2D throws.
        /// </summary>
        public virtual int width { get => w; set => Resize(value, h); }
        public virtual int height { get => h; set => Resize(w, value); }
        internal void Resize(int width, int height, Color? fill = null)
        {
            w = Math.Max(1, width); h = Math.Max(1, height);
            px = new Color[w * h];
            if (fill.HasValue) Array.Fill(px, fill.Value);
        }
        internal Color Pixel(int x, int y) => px[Mathf.Clamp(y, 0, h - 1) * w + Mathf.Clamp(x, 0, w - 1)];
        internal Color Sample(float u, float v)
        {
            float fx = u * w - 0.5f, fy = v * h - 0.5f;
            int x = Mathf.FloorToInt(fx), y = Mathf.FloorToInt(fy);
            float tx = fx - x, ty = fy - y;
            return Color.Lerp(Color.Lerp(Pixel(x, y), Pixel(x + 1, y), tx), Color.Lerp(Pixel(x, y + 1), Pixel(x + 1, y + 1), tx), ty);
        }
    }

    public class Texture2D : Texture
    {
        public TextureFormat format { get; private set; } = TextureFormat.RGBA32;
        Texture2D() => Resize(2, 2, Color.white); // blank placeholder for missing art
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { format = textureFormat; Resize(width, height); }

        public Color GetPixel(int x, int y) => Pixel(x, y);
        public Color GetPixelBilinear(float u, float v) => Sample(u, v);
        public Color[] GetPixels() => (Color[])px.Clone();
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++) for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = Pixel(x + i, y + j);
            return r;
        }
        public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < w && y < h) px[y * w + x] = c; }
        public void SetPixels(Color[] colors)
        {
            if (colors.Length != px.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, px, px.Length);
        }
        /// <summary>
        /// Apply does nothing here because reads use the pixel array directly. In Unity, pixel
        /// changes reach rendering only after Apply.
        /// </summary>
        public void Apply() { }
        public bool Resize(int width, int height) { base.Resize(width, height); return true; }
        // Copies from RenderTexture.active (or the screen, which is never drawn here: transparent black).
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            var rt = RenderTexture.active;
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    SetPixel(destX + i, destY + j, rt ? rt.Pixel((int)source.x + i, (int)source.y + j) : Color.clear);
        }
        public byte[] EncodeToPNG() => Png.Encode(w, h, px);
        public bool LoadImage(byte[] data)
        {
            var c = Png.Decode(data, out int nw, out int nh);
            if (c == null) return false;
            w = nw; h = nh; px = c;
            return true;
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;
        public RenderTextureFormat format;
        public RenderTexture(int width, int height, int depth, RenderTextureFormat format = RenderTextureFormat.Default)
        { Resize(width, height); this.depth = depth; this.format = format; }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
        /// <summary>
        /// An unknown name still yields a shader, created and cached by name, whereas Unity's
        /// Shader.Find returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name) => found.TryGetValue(name, out var s) ? s : found[name] = new Shader { name = name };
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Shader shader;
        public int renderQueue = 2000;
        Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader ? shader.name : ""; }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string n, Texture t) => props[n] = t;
        public Texture GetTexture(string n) => props.TryGetValue(n, out var v) ? v as Texture : null;
        public void SetColor(string n, Color c) => props[n] = c;
        public bool SetPass(int pass) => true;
    }

    // Immediate-mode drawing: nothing renders here, so these calls do nothing.
    public static class GL
    {
        public const int QUADS = 7;
        public static void PushMatrix() { }
        public static void PopMatrix() { }
        public static void LoadOrtho() { }
        public static void Begin(int m) { }
        public static void TexCoord2(float x, float y) { }
        public static void Vertex3(float x, float y, float z) { }
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
        public static void End() { }
    }
}

namespace UnityEngine.Rendering
{
    public class SortingGroup : Behaviour
    {
        public int sortingOrder;
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object { }
    public static class SpriteAtlasManager
    {
        // Raised by the player when a late-bound atlas is needed; nothing renders here, so only the host may raise it.
        public static event Action<string, Action<SpriteAtlas>> atlasRequested;
    }
}
