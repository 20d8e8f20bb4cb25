// Stand-in for UnityEngine.Material (Unity engine): stores the values set on it (floats, ints, colours, textures,
// keywords) by property id, so that reads return what was set. HasProperty tells whether a value was set.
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
            renderQueue = source.renderQueue;
            CopyPropertiesFromMaterial(source);
        }

        public Shader shader { get; set; }
        public int renderQueue { get; set; } = 2000;

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public string[] shaderKeywords
        {
            get { return m_Keywords.ToArray(); }
            set
            {
                m_Keywords.Clear();
                if (value != null)
                {
                    foreach (string keyword in value)
                    {
                        EnableKeyword(keyword);
                    }
                }
            }
        }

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

        public bool IsKeywordEnabled(string keyword)
        {
            return m_Keywords.Contains(keyword);
        }

        public bool HasProperty(string name)
        {
            return HasProperty(Shader.PropertyToID(name));
        }

        public bool HasProperty(int nameID)
        {
            return m_Floats.ContainsKey(nameID) || m_Colors.ContainsKey(nameID) || m_Textures.ContainsKey(nameID);
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(Shader.PropertyToID(name), value);
        }

        public void SetFloat(int nameID, float value)
        {
            m_Floats[nameID] = value;
        }

        public float GetFloat(string name)
        {
            return GetFloat(Shader.PropertyToID(name));
        }

        public float GetFloat(int nameID)
        {
            float value;
            return m_Floats.TryGetValue(nameID, out value) ? value : 0f;
        }

        // Integers are kept as floats, as Unity's SetInt does.
        public void SetInt(string name, int value)
        {
            SetFloat(name, value);
        }

        public void SetInt(int nameID, int value)
        {
            SetFloat(nameID, value);
        }

        public int GetInt(string name)
        {
            return (int)GetFloat(name);
        }

        public int GetInt(int nameID)
        {
            return (int)GetFloat(nameID);
        }

        public void SetInteger(string name, int value)
        {
            SetFloat(name, value);
        }

        public int GetInteger(string name)
        {
            return (int)GetFloat(name);
        }

        public void SetColor(string name, Color value)
        {
            SetColor(Shader.PropertyToID(name), value);
        }

        public void SetColor(int nameID, Color value)
        {
            m_Colors[nameID] = value;
        }

        public Color GetColor(string name)
        {
            return GetColor(Shader.PropertyToID(name));
        }

        public Color GetColor(int nameID)
        {
            Color value;
            return m_Colors.TryGetValue(nameID, out value) ? value : new Color(0f, 0f, 0f, 0f);
        }

        public void SetTexture(string name, Texture value)
        {
            SetTexture(Shader.PropertyToID(name), value);
        }

        public void SetTexture(int nameID, Texture value)
        {
            m_Textures[nameID] = value;
        }

        public Texture GetTexture(string name)
        {
            return GetTexture(Shader.PropertyToID(name));
        }

        public Texture GetTexture(int nameID)
        {
            Texture value;
            return m_Textures.TryGetValue(nameID, out value) ? value : null;
        }
    }
}
