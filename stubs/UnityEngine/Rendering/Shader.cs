// Stand-in for UnityEngine.Shader (Unity engine): a named shader handle and the property-name to id table.
// There are no shader assets here, so Find hands out one Shader per name.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();
        private static readonly Dictionary<string, int> s_PropertyIds = new Dictionary<string, int>();
        private static readonly List<string> s_PropertyNames = new List<string>();

        private Shader()
        {
        }

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            Shader shader;
            if (!s_Shaders.TryGetValue(name, out shader) || shader == null)
            {
                shader = new Shader();
                shader.name = name;
                s_Shaders[name] = shader;
            }
            return shader;
        }

        public static int PropertyToID(string name)
        {
            int id;
            if (!s_PropertyIds.TryGetValue(name, out id))
            {
                id = s_PropertyNames.Count;
                s_PropertyIds[name] = id;
                s_PropertyNames.Add(name);
            }
            return id;
        }
    }
}
