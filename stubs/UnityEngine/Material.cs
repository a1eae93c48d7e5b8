// Stand-in for the Unity engine: Material (named properties kept in dictionaries) and Shader.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> s_Found = new Dictionary<string, Shader>();

        internal Shader(string name) { this.name = name; }

        public static Shader Find(string name)
        {
            Shader s;
            // Any name yields a shader here, made once and then reused, while Unity returns null
            // when no shader has that name.
            if (!s_Found.TryGetValue(name, out s)) s_Found[name] = s = new Shader(name);
            return s;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> m_Textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> m_Offsets = new Dictionary<string, Vector2>();
        internal Renderer m_Owner; // the renderer whose own instance this is

        public Shader shader { get; set; }
        public int renderQueue { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
            // The queue is guessed from a name prefix here, while Unity takes it from the shader's
            // own queue setting.
            renderQueue = shader != null && shader.name.StartsWith("Transparent") ? 3000 : 2000;
            m_Colors["_Color"] = Color.white;
            m_Textures["_MainTex"] = null;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            renderQueue = source.renderQueue;
            m_Colors = new Dictionary<string, Color>(source.m_Colors);
            m_Textures = new Dictionary<string, Texture>(source.m_Textures);
            m_Offsets = new Dictionary<string, Vector2>(source.m_Offsets);
        }

        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public bool HasProperty(string propertyName)
        {
            return m_Colors.ContainsKey(propertyName) || m_Textures.ContainsKey(propertyName);
        }

        public void SetColor(string propertyName, Color color) { m_Colors[propertyName] = color; }
        public Color GetColor(string propertyName) { Color c; return m_Colors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f); }
        public void SetTexture(string propertyName, Texture texture) { m_Textures[propertyName] = texture; }
        public Texture GetTexture(string propertyName) { Texture t; return m_Textures.TryGetValue(propertyName, out t) ? t : null; }
        public void SetTextureOffset(string propertyName, Vector2 offset) { m_Offsets[propertyName] = offset; }
        public Vector2 GetTextureOffset(string propertyName) { Vector2 v; return m_Offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero; }
    }
}
