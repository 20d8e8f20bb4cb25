// Stand-in engine internals (no Unity API): the copy behind Object.Instantiate. A GameObject (or a component's
// GameObject) is copied with its children and components; each component gets a new instance (constructor run)
// whose serialized fields are copied from the original, following Unity's rules for scripts: public or
// [SerializeField], not [NonSerialized], not readonly, of a serializable type; [Serializable] classes, arrays and
// lists are deep-copied; references to objects inside the copied hierarchy point to the copies. Fields declared by
// the stand-in's own engine types (Transform, renderers, colliders ...) are all copied unless [NonSerialized],
// as Unity copies a built-in component's whole state. Awake/OnEnable run on the copy once it is complete.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        private const int kMaxDepth = 10;
        private const BindingFlags kFieldFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Assembly s_EngineAssembly = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject || original is Component)
            {
                return CloneHierarchy(original, parent, worldPositionStays, position, rotation);
            }
            return CloneAsset(original);
        }

        #region hierarchy

        private static Object CloneHierarchy(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            GameObject sourceRoot = original as GameObject ?? ((Component)original).m_GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject cloneRoot;
            World.s_SuspendActivation++;
            try
            {
                cloneRoot = CreateTree(sourceRoot, null, map);
                foreach (KeyValuePair<Object, Object> pair in map)
                {
                    if (pair.Key is Component)
                    {
                        CopyFields(pair.Key, pair.Value, map, 0);
                    }
                }
                cloneRoot.name = sourceRoot.name + "(Clone)";

                Transform t = cloneRoot.m_Transform;
                Transform source = sourceRoot.m_Transform;
                if (position.HasValue)
                {
                    World.SetParent(t, parent, false);
                    t.position = position.Value;
                    t.rotation = rotation ?? Quaternion.identity;
                }
                else if (parent is null)
                {
                    t.position = source.position;
                    t.rotation = source.rotation;
                }
                else if (worldPositionStays)
                {
                    t.position = source.position;
                    t.rotation = source.rotation;
                    t.m_LocalScale = source.lossyScale;
                    World.SetParent(t, parent, true);
                }
                else
                {
                    World.SetParent(t, parent, false);
                }
            }
            finally
            {
                World.s_SuspendActivation--;
            }
            World.RefreshActiveState(cloneRoot);
            return original is GameObject ? cloneRoot : map[original];
        }

        private static GameObject CreateTree(GameObject source, GameObject parentClone, Dictionary<Object, Object> map)
        {
            GameObject go = source.m_Transform is RectTransform
                ? new GameObject(source.name, typeof(RectTransform))
                : new GameObject(source.name);
            go.m_ActiveSelf = source.m_ActiveSelf;
            go.tag = source.tag;
            go.layer = source.layer;
            map[source] = go;
            map[source.m_Transform] = go.m_Transform;
            if (!(parentClone is null))
            {
                World.SetParent(go.m_Transform, parentClone.m_Transform, false);
            }
            foreach (Component c in source.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component copy = World.Attach(go, c.GetType());
                if (!(copy is null))
                {
                    map[c] = copy;
                }
            }
            foreach (Transform child in source.m_Transform.m_Children)
            {
                if (!child.m_Destroyed)
                {
                    CreateTree(child.m_GameObject, go, map);
                }
            }
            return go;
        }

        #endregion

        #region assets

        private static Object CloneAsset(Object original)
        {
            Object copy = (Object)CreateInstance(original.GetType());
            CopyFields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
            copy.name = original.name + "(Clone)";
            if (copy is ScriptableObject so)
            {
                ScriptableObject.SendCreated(so);
            }
            return copy;
        }

        internal static object CreateInstance(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        #endregion

        #region fields

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in FieldsOf(source.GetType()))
            {
                f.SetValue(target, CopyValue(f.GetValue(source), map, depth + 1));
            }
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            if (s_Fields.TryGetValue(type, out FieldInfo[] fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == s_EngineAssembly;
                foreach (FieldInfo f in t.GetFields(kFieldFlags))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (engineType)
                    {
                        list.Add(f);
                    }
                    else if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && IsSerializable(f.FieldType, true))
                    {
                        list.Add(f);
                    }
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        // Unity's rule for the type of a script field.
        private static bool IsSerializable(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return allowCollection && t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), false);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return allowCollection && IsSerializable(t.GetGenericArguments()[0], false);
            }
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsAbstract || t.IsInterface || t.IsPointer)
            {
                return false;
            }
            if (t.Assembly == s_EngineAssembly)
            {
                return t.IsValueType || HasSerializable(t);
            }
            if (t.Assembly == typeof(object).Assembly)
            {
                return false;
            }
            return HasSerializable(t);
        }

        private static bool HasSerializable(Type t)
        {
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            // A null field stays null in the copy here, whereas Unity's serializer cannot keep
            // null for a [Serializable] class, array or list field in a script, so there the copy
            // gets a new default instance or an empty collection.
            if (value == null)
            {
                return null;
            }
            if (value is Object obj)
            {
                return map.TryGetValue(obj, out Object copy) ? copy : obj;
            }
            Type t = value.GetType();
            // Past kMaxDepth nested levels, an array, list or class value is shared with the
            // original instead of copied, whereas Unity stops serializing nested classes at its
            // depth limit of 10 and leaves them at their defaults in the copy.
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal || depth > kMaxDepth)
            {
                return value;
            }
            if (value is Array array)
            {
                if (array.Rank != 1)
                {
                    return array.Clone();
                }
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)Activator.CreateInstance(t);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map, depth + 1));
                }
                return list;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary dictionary = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry entry in (IDictionary)value)
                {
                    dictionary[CopyValue(entry.Key, map, depth + 1)] = CopyValue(entry.Value, map, depth + 1);
                }
                return dictionary;
            }
            if (t.IsValueType)
            {
                if (t.Assembly == s_EngineAssembly)
                {
                    return value;
                }
                object boxed = RuntimeHelpers.GetUninitializedObject(t);
                CopyFields(value, boxed, map, depth);
                return boxed;
            }
            if (HasSerializable(t) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t))
            {
                object copy = CreateInstance(t);
                CopyFields(value, copy, map, depth);
                return copy;
            }
            return value;
        }

        #endregion
    }
}
