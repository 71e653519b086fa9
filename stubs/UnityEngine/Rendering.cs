// Stand-in for Unity 4's UnityEngine Camera, Renderer, Material, Texture, TextAsset, GUIText and TextMesh (nothing is
// drawn): written from the game's calls and Unity's documented behaviour; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A perspective camera looking along its transform's forward (+z local).</summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>
        /// orthographicSize is stored but never read, so every projection here is perspective,
        /// whereas a Unity camera can also be orthographic.
        /// </summary>
        public float orthographicSize = 5f;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);

        /// <summary>The first enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Snapshot())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    foreach (Component c in go.components)
                        if (c is Camera cam && cam.enabled) return cam;
                }
                return null;
            }
        }

        public Rect pixelRect
        {
            get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
        }

        public float aspect
        {
            get { Rect p = pixelRect; return p.height > 0f ? p.width / p.height : 1f; }
        }

        float HalfHeight { get { return Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        /// <summary>Pixels from the bottom left of the screen; z = distance along the view direction.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (position - t.position);
            float hh = HalfHeight, hw = hh * aspect;
            float z = local.z == 0f ? 1e-6f : local.z;
            float nx = local.x / (z * hw), ny = local.y / (z * hh);
            Rect p = pixelRect;
            return new Vector3(p.x + (nx + 1f) * 0.5f * p.width, p.y + (ny + 1f) * 0.5f * p.height, local.z);
        }

        /// <summary>The ray through a screen point; it passes exactly through what WorldToScreenPoint maps there.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            Transform t = transform;
            Rect p = pixelRect;
            float nx = (position.x - p.x) / p.width * 2f - 1f;
            float ny = (position.y - p.y) / p.height * 2f - 1f;
            float hh = HalfHeight, hw = hh * aspect;
            return new Ray(t.position, t.rotation * new Vector3(nx * hw, ny * hh, 1f));
        }
    }

    public class Texture : Object
    {
        internal int w, h;
        public virtual int width { get { return w; } }
        public virtual int height { get { return h; } }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { w = width; h = height; }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        public Color color = Color.white;

        public Material(Material source)
        {
            if (source == null) return;
            name = source.name;
            color = source.color;
            foreach (KeyValuePair<string, Texture> kv in source.textures) textures[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector2> kv in source.scales) scales[kv.Key] = kv.Value;
            foreach (KeyValuePair<string, Vector2> kv in source.offsets) offsets[kv.Key] = kv.Value;
        }

        internal Material() { }

        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName)
        {
            return textures.TryGetValue(propertyName, out Texture t) ? t : null;
        }
        public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
        public Vector2 GetTextureScale(string propertyName)
        {
            return scales.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(1f, 1f);
        }
        public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName)
        {
            return offsets.TryGetValue(propertyName, out Vector2 v) ? v : new Vector2(0f, 0f);
        }
    }

    /// <summary>Each renderer gets its own Material instance the first time `material` is read.</summary>
    public class Renderer : Component
    {
        bool on = true;
        Material shared;
        [System.NonSerialized] bool own;

        /// <summary>
        /// In Unity, Renderer.enabled can also be read. Here it can only be set, and the stored
        /// flag changes nothing, since nothing is drawn.
        /// </summary>
        public bool enabled { set { on = value; } }

        public Material material
        {
            get
            {
                if (!own)
                {
                    shared = new Material(shared) { name = shared != null ? shared.name + " (Instance)" : "Default (Instance)" };
                    own = true;
                }
                return shared;
            }
        }
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        public string text = "";
        [System.NonSerialized] Material mat;
        public Material material
        {
            get { return mat ?? (mat = new Material()); }
        }
    }

    /// <summary>
    /// Unity's TextAnchor has nine values. This stub has only these two.
    /// </summary>
    public enum TextAnchor { UpperLeft, UpperRight }

    public class TextMesh : Component
    {
        public string text = "";
        public TextAnchor anchor = TextAnchor.UpperLeft;
    }
}
