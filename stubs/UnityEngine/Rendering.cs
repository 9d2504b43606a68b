// Stand-in for Unity's API (Renderer, Material, Shader, Texture): written for this project; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared, own;

        /// <summary>The material it was given.</summary>
        public Material sharedMaterial { get => shared; set { shared = value; own = null; } }

        /// <summary>The renderer's own copy, made on the first read.</summary>
        public Material material
        {
            get
            {
                if (own is null) own = shared is null ? Material.Named("Default-Diffuse") : new Material(shared);
                return own;
            }
            set { shared = value; own = value; }
        }

        /// <summary>Centred on the transform's position, sized by its lossyScale.</summary>
        public Bounds bounds
        {
            get { var s = transform.lossyScale; return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z))); }
        }

        internal override void OnCloned() { shared = own ?? shared; own = null; }
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = Color.white;
        public Texture mainTexture;
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public Material(Shader shader) { this.shader = shader; }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            floats = new Dictionary<string, float>(source.floats);
        }

        internal static Material Named(string name) => new Material((Shader)null) { name = name };

        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;

        internal override Object Copy() => new Material(this);
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        /// <summary>Always a shader of that name (the same one for the same name).</summary>
        public static Shader Find(string name)
        {
            if (!found.TryGetValue(name, out var s)) found[name] = s = new Shader { name = name };
            return s;
        }
    }

    public class Texture : Object { }
}
