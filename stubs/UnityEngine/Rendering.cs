// Stand-in for Unity's rendering side: renderers, meshes, materials, textures, cameras, lights, canvas,
// gizmos and text generation. Nothing is drawn: each holds its values, and the camera does its maths.
using System;
using System.Collections.Generic;
namespace UnityEngine
{
    public class Renderer : Component
    {
        Material current;
        bool instanced;

        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get { return current; } set { current = value; instanced = false; } }
        /// <summary>As in Unity, the first read gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                if (!instanced && current != null) current = new Material(current);
                instanced = true;
                return current;
            }
            set { current = value; instanced = true; }
        }
        public Rendering.ShadowCastingMode shadowCastingMode { get; set; } = Rendering.ShadowCastingMode.On;
        public bool receiveShadows { get; set; } = true;
        public Rendering.ReflectionProbeUsage reflectionProbeUsage { get; set; }
    }

    public class MeshRenderer : Renderer { }
    public sealed class TrailRenderer : Renderer { }

    public sealed class LineRenderer : Renderer
    {
        Vector3[] positions;
        public bool useWorldSpace { get; set; } = true;
        public void SetPosition(int index, Vector3 position)
        {
            if (positions == null || index >= positions.Length) Array.Resize(ref positions, index + 1);
            positions[index] = position;
        }
    }

    public sealed class MeshFilter : Component { public Mesh mesh { get; set; } }

    public sealed class Mesh : Object
    {
        public Mesh() { }
        public Vector3[] vertices { get; set; }
        public int[] triangles { get; set; }
        public Vector3[] normals { get; set; }
        public Vector2[] uv { get; set; }
    }

    /// <summary>Keeps its properties by name.</summary>
    public class Material : Object
    {
        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            properties = new Dictionary<string, object>(source.properties);
        }
        public Shader shader { get; set; }
        public void SetColor(string propertyName, Color color) { properties[propertyName] = color; }
        public Color GetColor(string propertyName)
        {
            object value;
            return properties.TryGetValue(propertyName, out value) ? (Color)value : default(Color);
        }
        public void SetFloat(string propertyName, float value) { properties[propertyName] = value; }
        public void SetTexture(string propertyName, Texture texture) { properties[propertyName] = texture; }
    }

    public sealed class Shader : Object { }
    public class Texture : Object { }
    public sealed class Texture2D : Texture { }
    public sealed class Sprite : Object { }
    public sealed class Font : Object { }

    public sealed class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;
        public float farClipPlane { get; set; } = 1000;
        /// <summary>The screen the camera draws to, in pixels (the host's taps are in these).</summary>
        public int pixelWidth { get; set; } = 1280;
        public int pixelHeight { get; set; } = 720;

        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var camera in FindObjectsOfType<Camera>())
                    if (camera.enabled && camera.gameObject.activeInHierarchy && camera.CompareTag("MainCamera")) return camera;
                return null;
            }
        }

        float TanHalf { get { return (float)Math.Tan(fieldOfView * Math.PI / 360); } }
        float Aspect { get { return (float)pixelWidth / pixelHeight; } }

        /// <summary>Perspective projection: x, y in 0..1 across the view, z the depth in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float z = Physics.Dot(d, transform.forward);
            float x = Physics.Dot(d, transform.right) / (z * TanHalf * Aspect), y = Physics.Dot(d, transform.up) / (z * TanHalf);
            return new Vector3(x / 2 + 0.5f, y / 2 + 0.5f, z);
        }

        /// <summary>The ray from the camera through the pixel position.x, position.y.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float x = position.x / pixelWidth * 2 - 1, y = position.y / pixelHeight * 2 - 1;
            return new Ray(transform.position, transform.forward + transform.right * (x * TanHalf * Aspect) + transform.up * (y * TanHalf));
        }
    }

    public sealed class Light : Behaviour { }
    public sealed class Canvas : Behaviour { }

    /// <summary>Editor drawing: nothing is drawn.</summary>
    public sealed class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public struct UIVertex { public Vector3 position; public Color32 color; }

    public sealed class TextGenerator
    {
        /// <summary>Set by the Text that owns the generator from its text settings.</summary>
        public int fontSizeUsedForBestFit { get; internal set; }
    }
}
