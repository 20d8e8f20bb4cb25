// Stand-in for UnityEngine.Material (Unity engine): stores the values set on it (floats, colours, textures,
// keywords) by property id; a copy (new Material(source), Renderer.material) takes them along. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private readonly Dictionary<int, float> m_Floats = new Dictionary<int, float>();
        private readonly Dictionary<int, Color> m_Colors = new Dictionary<int, Color>();
        private readonly Dictionary<int, Texture> m_Textures = new Dictionary<int, Texture>();
        private readonly List<string> m_Keywords = new List<string>();

        private Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            m_Floats.Clear();
            m_Colors.Clear();
            m_Textures.Clear();
            m_Keywords.Clear();
            foreach (var pair in mat.m_Floats)
            {
                m_Floats[pair.Key] = pair.Value;
            }
            foreach (var pair in mat.m_Colors)
            {
                m_Colors[pair.Key] = pair.Value;
            }
            foreach (var pair in mat.m_Textures)
            {
                m_Textures[pair.Key] = pair.Value;
            }
            m_Keywords.AddRange(mat.m_Keywords);
        }

        public void EnableKeyword(string keyword)
        {
            if (!m_Keywords.Contains(keyword))
            {
                m_Keywords.Add(keyword);
            }
        }

        public void DisableKeyword(string keyword)
        {
            m_Keywords.Remove(keyword);
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(Shader.PropertyToID(name), value);
        }

        public void SetFloat(int nameID, float value)
        {
            m_Floats[nameID] = value;
        }

        public void SetColor(string name, Color value)
        {
            SetColor(Shader.PropertyToID(name), value);
        }

        public void SetColor(int nameID, Color value)
        {
            m_Colors[nameID] = value;
        }

        public void SetTexture(string name, Texture value)
        {
            SetTexture(Shader.PropertyToID(name), value);
        }

        public void SetTexture(int nameID, Texture value)
        {
            m_Textures[nameID] = value;
        }
    }
}
