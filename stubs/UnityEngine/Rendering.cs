// Stand-in for Unity's rendering and sound components, plain: nothing is drawn or heard, but each
// keeps the state the scripts set and read (materials with colour, shader and texture offset,
// meshes, lights, cameras, audio volume, animator floats, canvas groups).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }
    public class Texture2D : Texture
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        Texture2D() : this(1, 1) { }
    }
    public class Sprite : Object { }
    public class Mesh : Object { }
    public class AudioClip : Object { }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out Shader s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        Material() { }
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            name = source.name; color = source.color; shader = source.shader;
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }
        public void SetTextureOffset(string prop, Vector2 offset) => offsets[prop] = offset;
        public Vector2 GetTextureOffset(string prop) => offsets.TryGetValue(prop, out Vector2 v) ? v : Vector2.zero;
        public Vector2 mainTextureOffset { get => GetTextureOffset("_MainTex"); set => SetTextureOffset("_MainTex", value); }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
    }

    /// <summary>material and materials give this renderer its own copies on first use, as in Unity.</summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material[] sharedMaterials = new Material[0];
        bool instanced;

        public Material sharedMaterial
        {
            get => sharedMaterials.FirstOrDefault();
            set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; }
        }
        void Instance()
        {
            if (instanced) return;
            instanced = true;
            sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray();
        }
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { instanced = true; sharedMaterial = value; }
        }
        public Material[] materials
        {
            get { Instance(); return sharedMaterials.ToArray(); }
            set { instanced = true; sharedMaterials = value.ToArray(); }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public enum LightShadows { None, Hard, Soft }
    public class Light : Behaviour
    {
        public float intensity = 1f;
        public LightShadows shadows = LightShadows.Soft;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        /// <summary>The first active, enabled camera tagged MainCamera.</summary>
        public static Camera main =>
            Engine.FindAll(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        /// <summary>The vertical view angle in degrees; the view fills the screen.</summary>
        const float FieldOfView = 60f;

        /// <summary>A perspective ray from the camera through a screen point (origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            float tan = (float)Math.Tan(FieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 d = new Vector3((2 * p.x / Screen.width - 1) * tan * Screen.width / Screen.height, (2 * p.y / Screen.height - 1) * tan, 1);
            return new Ray(transform.position, transform.rotation * d);
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public bool loop;
        public void PlayOneShot(AudioClip c) { }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float v) ? v : 0f;
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class Canvas : Behaviour { }
}
