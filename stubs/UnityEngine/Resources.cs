// Stand-in for UnityEngine.Resources and UnityEngine.ResourceRequest (Unity engine): loads assets from the
// "Resources" folder beside the program (AppContext.BaseDirectory/Resources), which src/Resources is copied to.
// TextAsset: the file with that path and any extension. A ScriptableObject type of the game: "<path>.json" read
// with Newtonsoft.Json into a new instance (public fields, [SerializeField] private fields, settable properties;
// a member holding an engine object takes a Resources path string, or an inline object for a ScriptableObject).
// Prefabs (GameObject, components): the object that Engine.RegisterPrefab put at that path (a test's assembled
// prefab), else null, as for a missing asset. Art (the stand-in's own types such as Sprite,
// Texture2D, AudioClip, Material, fonts): a blank placeholder named after the path. A missing file: null.
// Paths are matched without regard to case. Loaded assets are cached per path and type, so loading twice gives the
// same object, as in Unity.
// LoadAsync completes at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// No asset property is declared, unlike Unity's ResourceRequest, whose asset returns the
    /// loaded object once the request is done.
    /// </summary>
    public class ResourceRequest : AsyncOperation
    {
    }

    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        private static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
        private static readonly Assembly s_EngineAssembly = typeof(Object).Assembly;

        private static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path) || systemTypeInstance == null)
            {
                return null;
            }
            string normalized = path.Replace('\\', '/').Trim('/');
            string key = systemTypeInstance.FullName + "|" + normalized.ToLowerInvariant();
            if (s_Cache.TryGetValue(key, out Object cached) && cached != null)
            {
                return cached;
            }
            Object loaded = LoadUncached(normalized, systemTypeInstance);
            if (loaded != null)
            {
                s_Cache[key] = loaded;
            }
            return loaded;
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest request = new ResourceRequest();
            // The loaded object is dropped and never handed to the request, so it can't be read
            // back from it as in Unity. A later Load of the same path and type still gets it from
            // the cache, provided it was not null.
            Load(path, type);
            request.Complete();
            return request;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object o in LoadAll(path, typeof(T)))
            {
                result.Add((T)o);
            }
            return result.ToArray();
        }

        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            List<Object> result = new List<Object>();
            string folder = Path.Combine(Root, (path ?? "").Replace('\\', '/').Trim('/'));
            // Only TextAsset, Object and concrete game ScriptableObject types are read from disk
            // here. Any other type (Sprite, Texture2D, GameObject, a component) gives an empty
            // array, even though Load of a single path of that type gives a placeholder or a
            // registered prefab; Unity returns the matching assets found there. A path that names
            // a file rather than a folder also gives an empty array, where Unity returns the
            // assets in that file.
            if (!Directory.Exists(folder) || !IsFileBacked(systemTypeInstance))
            {
                return result.ToArray();
            }
            bool jsonOnly = typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance);
            List<string> files = new List<string>(Directory.GetFiles(folder, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            foreach (string file in files)
            {
                if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase) || (jsonOnly && !file.EndsWith(".json", StringComparison.OrdinalIgnoreCase)))
                {
                    continue;
                }
                string relative = Path.GetRelativePath(Root, file).Replace('\\', '/');
                string withoutExtension = relative.Substring(0, relative.Length - Path.GetExtension(relative).Length);
                Object o = Load(withoutExtension, systemTypeInstance);
                if (o != null)
                {
                    result.Add(o);
                }
            }
            return result.ToArray();
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
            s_Prefabs.Clear();
        }

        internal static void AddPrefab(string path, GameObject prefab)
        {
            s_Prefabs[path.ToLowerInvariant()] = prefab;
        }

        #region loading

        private static bool IsFileBacked(Type type)
        {
            return type == typeof(TextAsset) || type == typeof(Object) || IsGameScriptableObject(type);
        }

        private static bool IsGameScriptableObject(Type type)
        {
            return typeof(ScriptableObject).IsAssignableFrom(type) && type.Assembly != s_EngineAssembly && !type.IsAbstract;
        }

        private static Object LoadUncached(string path, Type type)
        {
            if (typeof(GameObject).IsAssignableFrom(type) && type != typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                s_Prefabs.TryGetValue(path.ToLowerInvariant(), out GameObject prefab);
                return prefab == null || type == typeof(GameObject) ? prefab : prefab.GetComponent(type);
            }
            string name = Path.GetFileName(path);
            // Asked for as typeof(Object), any file comes back as a TextAsset of its raw bytes,
            // whatever it holds; Unity returns the asset in its own type. A path registered with
            // AddPrefab is also looked up as a file here and not as the prefab, so Load<Object> of
            // it gives null unless such a file exists.
            if (type == typeof(TextAsset) || type == typeof(Object))
            {
                string file = FindFile(path);
                if (file == null)
                {
                    return null;
                }
                return new TextAsset(File.ReadAllBytes(file)) { name = name };
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type) && type.Assembly != s_EngineAssembly)
            {
                if (type.IsAbstract)
                {
                    return null;
                }
                string file = FindFile(path, ".json");
                return file == null ? null : ReadScriptableObject(file, type, name);
            }
            if (type.IsAbstract)
            {
                return null;
            }
            // Art and other engine assets: a blank placeholder.
            Object placeholder = (Object)ObjectCloner.CreateInstance(type);
            placeholder.name = name;
            return placeholder;
        }

        // The file for a Resources path; the path is matched without regard to case, as in Unity.
        // withExtension: the exact file name; otherwise any file whose name without extension matches.
        private static string FindFile(string path, string withExtension = null)
        {
            string folder = Root;
            string[] parts = path.Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                folder = FindEntry(Directory.Exists(folder) ? Directory.GetDirectories(folder) : new string[0], parts[i], false);
                if (folder == null)
                {
                    return null;
                }
            }
            string stem = parts[parts.Length - 1];
            if (!Directory.Exists(folder))
            {
                return null;
            }
            string[] files = Directory.GetFiles(folder);
            if (withExtension != null)
            {
                return FindEntry(files, stem + withExtension, false);
            }
            return FindEntry(files, stem, true);
        }

        // The entry named name (an exact match first, then one that differs only in case).
        private static string FindEntry(string[] entries, string name, bool ignoreExtension)
        {
            List<string> exact = new List<string>();
            List<string> loose = new List<string>();
            foreach (string entry in entries)
            {
                if (entry.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string entryName = Path.GetFileName(entry);
                string entryStem = ignoreExtension ? Path.GetFileNameWithoutExtension(entry) : entryName;
                if (entryStem == name || entryName == name)
                {
                    exact.Add(entry);
                }
                else if (string.Equals(entryStem, name, StringComparison.OrdinalIgnoreCase) || string.Equals(entryName, name, StringComparison.OrdinalIgnoreCase))
                {
                    loose.Add(entry);
                }
            }
            List<string> found = exact.Count > 0 ? exact : loose;
            found.Sort(StringComparer.Ordinal);
            return found.Count == 0 ? null : found[0];
        }

        private static ScriptableObject ReadScriptableObject(string file, Type type, string name)
        {
            ScriptableObject so = ScriptableObject.CreateUnawakened(type);
            try
            {
                JsonConvert.PopulateObject(File.ReadAllText(file), so, AssetJson.Settings);
            }
            catch (JsonException e)
            {
                Debug.LogError("Resources: could not read " + file + ": " + e.Message);
                return null;
            }
            so.name = name;
            ScriptableObject.SendCreated(so);
            return so;
        }

        // Newtonsoft settings for asset files: Unity's serialized members, engine objects by path.
        private static class AssetJson
        {
            internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
            {
                ContractResolver = new UnityMemberResolver(),
                Converters = { new EngineObjectConverter() },
                ObjectCreationHandling = ObjectCreationHandling.Replace,
            };
        }

        private sealed class UnityMemberResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                List<MemberInfo> members = base.GetSerializableMembers(objectType);
                for (Type t = objectType; t != null && t != typeof(object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (f.IsDefined(typeof(SerializeField), false) && !members.Contains(f))
                        {
                            members.Add(f);
                        }
                    }
                }
                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (member is FieldInfo f && f.IsDefined(typeof(SerializeField), false))
                {
                    property.Readable = true;
                    property.Writable = true;
                }
                return property;
            }
        }

        private sealed class EngineObjectConverter : JsonConverter
        {
            public override bool CanWrite => false;

            public override bool CanConvert(Type objectType)
            {
                return typeof(Object).IsAssignableFrom(objectType);
            }

            public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
            {
                JToken token = JToken.Load(reader);
                if (token.Type == JTokenType.String)
                {
                    return Load((string)token, objectType);
                }
                if (token.Type == JTokenType.Object && IsGameScriptableObject(objectType))
                {
                    ScriptableObject so = ScriptableObject.CreateUnawakened(objectType);
                    using (JsonReader inner = token.CreateReader())
                    {
                        serializer.Populate(inner, so);
                    }
                    ScriptableObject.SendCreated(so);
                    return so;
                }
                return null;
            }

            public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
            {
                throw new NotSupportedException();
            }
        }

        #endregion
    }
}
