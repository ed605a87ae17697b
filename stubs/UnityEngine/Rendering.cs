// Part of the UnityEngine stand-in: rendering components and assets as plain stand-ins (nothing is
// drawn): Renderer, MeshRenderer, SkinnedMeshRenderer, TrailRenderer, Material, Shader, Texture,
// Texture2D, Mesh, Font, Light and ParticleSystem (which keeps its play state on the game clock).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        /// <summary>Shaders are art: any name is found, as a blank shader of that name.</summary>
        public static Shader Find(string name)
        {
            lock (found)
            {
                Shader s;
                if (!found.TryGetValue(name, out s) || s == null) found[name] = s = new Shader { name = name };
                return s;
            }
        }
    }

    public class Material : Object
    {
        public Material(Shader shader) { this.shader = shader; }
        internal Material() { }

        /// <summary>A blank material (art) gets the blank shader of its own name.</summary>
        public Shader shader
        {
            get { return m_Shader ?? (m_Shader = Shader.Find(name.Length > 0 ? name : "Diffuse")); }
            set { m_Shader = value; }
        }
        Shader m_Shader;

        /// <summary>The draw order; -1 until set means the shader's own.</summary>
        public int renderQueue { get; set; } = -1;
    }

    public class Texture : Object
    {
        [SerializeField] internal int m_Width = 2, m_Height = 2;

        protected Texture() { }

        public int width { get { return m_Width; } set { m_Width = value; } }
        public int height { get { return m_Height; } set { m_Height = value; } }
    }

    public sealed class Texture2D : Texture
    {
        internal Texture2D() { }
    }

    public sealed class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public int vertexCount { get { return vertices.Length; } }
    }

    public sealed class Font : Object
    {
        public Font() { }
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        [SerializeField] Material[] m_Materials = new Material[0];

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value != null ? (Material[])value.Clone() : new Material[0]; } }
        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }
        /// <summary>No per-renderer copies are made: material is the shared material.</summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        [SerializeField] Mesh m_Mesh;
        public Mesh sharedMesh { get { return m_Mesh; } set { m_Mesh = value; } }
    }

    public class TrailRenderer : Renderer { }

    public sealed class Light : Behaviour { }

    public sealed class ParticleSystem : Component
    {
        [SerializeField] float m_Duration = 5f;
        [SerializeField] bool m_Loop = true;
        bool playing;
        float startTime;

        public bool isPlaying { get { return playing && (m_Loop || Time.time - startTime < m_Duration); } }

        /// <summary>Play, Stop and Clear act on the child particle systems too, as in Unity.</summary>
        public void Play() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) { p.playing = true; p.startTime = Time.time; } }
        public void Stop() { foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.playing = false; }
        /// <summary>There are no particles to remove.</summary>
        public void Clear() { }
    }
}
