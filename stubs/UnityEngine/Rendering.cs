// Stand-in for the Unity engine (UnityEngine rendering): nothing is drawn. Renderers, materials,
// cameras, lights, particles, text meshes, render and quality settings, IMGUI and gizmos are plain
// holders of the values the scripts set and read; art (Sprite, Texture, Shader) is a blank
// placeholder.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object
    {
        /// <summary>A blank placeholder of one pixel.</summary>
        public Rect rect { get; } = new Rect(0, 0, 1, 1);
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source) { shader = source.shader; values = new Dictionary<string, object>(source.values); name = source.name; }
        public Color color { get => values.TryGetValue("_Color", out var c) ? (Color)c : Color.white; set => SetColor("_Color", value); }
        public void SetColor(string name, Color value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetTexture(string name, Texture value) => values[name] = value;
        public void SetTextureOffset(string name, Vector2 value) => values[name + "_ST.offset"] = value;
    }

    public class Renderer : Component
    {
        bool instanced;
        public Material[] sharedMaterials = new Material[0];
        public Material sharedMaterial
        {
            get => sharedMaterials.Length > 0 ? sharedMaterials[0] : null;
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
        /// <summary>The renderer's own copy of its first material, made the first time it is read, as in Unity.</summary>
        public Material material
        {
            get
            {
                if (!instanced && sharedMaterial != null) { sharedMaterial = new Material(sharedMaterial); instanced = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; instanced = true; }
        }
    }

    public class Camera : Behaviour
    {
        Rect? pixelRectValue;
        public float fieldOfView = 60f;
        /// <summary>The whole screen unless set.</summary>
        public Rect pixelRect { get => pixelRectValue ?? new Rect(0, 0, Screen.width, Screen.height); set => pixelRectValue = value; }
        /// <summary>
        /// Unity renders the camera's view on this call, but this stub draws nothing.
        /// </summary>
        public void Render() { }
        public Ray ScreenPointToRay(Vector3 position)
        {
            Rect r = pixelRect;
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = ((position.x - r.x) / r.width * 2f - 1f) * tan * r.width / r.height;
            float y = ((position.y - r.y) / r.height * 2f - 1f) * tan;
            // The ray starts at the camera's own position here, while Unity starts it on the near
            // clip plane.
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }

    public class LensFlare : Behaviour
    {
        public float brightness = 1f;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class ParticleSystem : Component
    {
        MinMaxGradient startColor = new MinMaxGradient(Color.white);
        MinMaxCurve rateOverTime = new MinMaxCurve { constant = 10f };
        bool colorOverLifetimeEnabled;
        MinMaxGradient colorOverLifetimeColor = new Gradient();

        public struct MinMaxCurve { public float constant; }
        public struct MinMaxGradient
        {
            public Color color;
            public Gradient gradient;
            public MinMaxGradient(Color color) { this.color = color; gradient = null; }
            public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient { gradient = gradient };
        }
        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
        }
        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public MinMaxCurve rateOverTime { get => system.rateOverTime; set => system.rateOverTime = value; }
        }
        public struct ColorOverLifetimeModule
        {
            readonly ParticleSystem system;
            internal ColorOverLifetimeModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get => system.colorOverLifetimeEnabled; set => system.colorOverLifetimeEnabled = value; }
            public MinMaxGradient color { get => system.colorOverLifetimeColor; set => system.colorOverLifetimeColor = value; }
        }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule(this);
        /// <summary>Nothing is drawn here.</summary>
        public void Play() { }
    }

    public static class RenderSettings
    {
        public static float ambientIntensity { get; set; } = 1f;
        public static float fogDensity { get; set; } = 0.01f;
        public static Material skybox { get; set; }
    }

    /// <summary>Unity's six default levels, 0 (Fastest) to 5 (Fantastic).</summary>
    public static class QualitySettings
    {
        static int level;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = Mathf.Clamp(index, 0, 5);
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public int fontSize;
        public FontStyle fontStyle;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static int depth { get; set; }
        /// <summary>Nothing is drawn here.</summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
    }

    /// <summary>Editor drawing: nothing is drawn here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}

namespace UnityEngine.Rendering
{
    // Named here only by a using directive.
    public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
