// Stand-in for the Unity engine (UnityEngine): a plain replacement so the game's code runs outside Unity.
// Renderers, materials, shaders, textures, sprites, lightmaps and render settings: they hold their
// values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_shaders = new Dictionary<string, Shader>();

        /// <summary>
        /// Unity returns null for a name no shader has; here any name gives a shader, made on first
        /// use and cached, so a null check never fails.
        /// </summary>
        public static Shader Find(string name)
        {
            Shader shader;
            if (!s_shaders.TryGetValue(name, out shader))
            {
                shader = new Shader();
                shader.name = name;
                s_shaders[name] = shader;
            }
            return shader;
        }

        /// <summary>
        /// The global shader setters do nothing in this stub, while Unity keeps the values for
        /// every shader that reads them.
        /// </summary>
        public static void SetGlobalFloat(string propertyName, float value)
        {
        }

        public static void SetGlobalColor(string propertyName, Color color)
        {
        }

        public static void SetGlobalVector(string propertyName, Vector4 vec)
        {
        }
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Material : Object
    {
        private Dictionary<string, object> m_values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            m_values = new Dictionary<string, object>(source.m_values);
        }

        public Shader shader { get; set; }

        public Texture mainTexture
        {
            get { return GetValue("_MainTex", null) as Texture; }
            set { m_values["_MainTex"] = value; }
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        private object GetValue(string name, object fallback)
        {
            object value;
            return m_values.TryGetValue(name, out value) ? value : fallback;
        }

        /// <summary>Shaders are not known here: a property is known once set, or the main texture and color.</summary>
        public bool HasProperty(string propertyName)
        {
            return propertyName == "_MainTex" || propertyName == "_Color" || m_values.ContainsKey(propertyName);
        }

        public void SetFloat(string propertyName, float value)
        {
            m_values[propertyName] = value;
        }

        public void SetColor(string propertyName, Color color)
        {
            m_values[propertyName] = color;
        }

        public Color GetColor(string propertyName)
        {
            return (Color)GetValue(propertyName, Color.white);
        }

        public void SetVector(string propertyName, Vector4 vector)
        {
            m_values[propertyName] = vector;
        }

        public void SetTextureOffset(string propertyName, Vector2 offset)
        {
            m_values[propertyName + "_ST_offset"] = offset;
        }

        internal override Object CloneAsset()
        {
            Material copy = (Material)base.CloneAsset();
            copy.m_values = new Dictionary<string, object>(m_values);
            return copy;
        }
    }

    public class Renderer : Component
    {
        [SerializeField] private bool m_enabled = true;
        [SerializeField] private Material[] m_materials = new Material[0];
        [SerializeField] private int m_sortingOrder;
        [SerializeField] private int m_lightmapIndex = -1;
        [SerializeField] private Vector4 m_lightmapTilingOffset = new Vector4(1f, 1f, 0f, 0f);
        [SerializeField] private bool m_useLightProbes;
        private Material m_instance;

        public int lightmapIndex
        {
            get { return m_lightmapIndex; }
            set { m_lightmapIndex = value; }
        }

        public Vector4 lightmapTilingOffset
        {
            get { return m_lightmapTilingOffset; }
            set { m_lightmapTilingOffset = value; }
        }

        public bool useLightProbes
        {
            get { return m_useLightProbes; }
            set { m_useLightProbes = value; }
        }

        public bool enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public int sortingOrder
        {
            get { return m_sortingOrder; }
            set { m_sortingOrder = value; }
        }

        public Material sharedMaterial
        {
            get { return m_materials.Length > 0 ? m_materials[0] : null; }
            set
            {
                if (m_materials.Length == 0)
                {
                    m_materials = new Material[1];
                }
                m_materials[0] = value;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_materials.Clone(); }
            set { m_materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>As in Unity: the first use makes this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                Material shared = sharedMaterial;
                if (shared == null)
                {
                    return null;
                }
                if (shared != m_instance)
                {
                    m_instance = new Material(shared);
                    m_instance.name = shared.name + " (Instance)";
                    m_materials[0] = m_instance;
                }
                return m_instance;
            }
            set
            {
                sharedMaterial = value;
                m_instance = value;
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Sprite : Object
    {
        public Rect rect { get; set; }
    }

    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_sprite;
        [SerializeField] private Color m_color = Color.white;

        public Sprite sprite
        {
            get { return m_sprite; }
            set { m_sprite = value; }
        }

        public Color color
        {
            get { return m_color; }
            set { m_color = value; }
        }
    }

    public class LightProbes : Object
    {
    }

    public sealed class LightmapData
    {
        public Texture2D lightmapFar { get; set; }
        public Texture2D lightmapNear { get; set; }
    }

    public static class LightmapSettings
    {
        public static LightmapData[] lightmaps { get; set; }
        public static LightProbes lightProbes { get; set; }
    }

    public enum FogMode
    {
        Exponential = 2,
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
        public static float flareFadeSpeed { get; set; }
        public static float flareStrength { get; set; }
        public static bool fog { get; set; }
        public static Color fogColor { get; set; }
        public static float fogDensity { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; }
        public static FogMode fogMode { get; set; }
        public static float haloStrength { get; set; }
        public static Material skybox { get; set; }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// Combine does nothing here; Unity merges the static meshes under the root into batches.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot)
        {
        }
    }

    public class GUIStyle
    {
        public int fontSize { get; set; }
    }

    public static class GUI
    {
        public static void Label(Rect position, string text)
        {
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
        }

        /// <summary>
        /// Always false here, since there is no input; in Unity a button gives true in the frame it
        /// is clicked.
        /// </summary>
        public static bool Button(Rect position, string text)
        {
            return false;
        }
    }
}
