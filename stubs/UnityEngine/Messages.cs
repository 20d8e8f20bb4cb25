// Stand-in engine internals (no Unity API): finds a component's message methods (Awake, Start, Update ...)
// by name through reflection, private ones included, the most derived declaration winning, as Unity does.
// Cached per type. Also resolves SendMessage receivers (0 or 1 parameter).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class Messages
    {
        private const BindingFlags kFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, Messages> s_Cache = new Dictionary<Type, Messages>();
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_Receivers = new Dictionary<(Type, string), MethodInfo[]>();

        public MethodInfo Awake;
        public MethodInfo OnEnable;
        public MethodInfo Start;
        public MethodInfo FixedUpdate;
        public MethodInfo Update;
        public MethodInfo LateUpdate;
        public MethodInfo OnGUI;
        public MethodInfo OnDisable;
        public MethodInfo OnDestroy;
        public MethodInfo OnApplicationQuit;
        // Whether a live component of this type has anything to run from the frame loop.
        public bool RunsInFrame;

        internal static Messages Of(Type type)
        {
            if (!s_Cache.TryGetValue(type, out Messages m))
            {
                m = new Messages
                {
                    Awake = Find(type, "Awake"),
                    OnEnable = Find(type, "OnEnable"),
                    Start = Find(type, "Start"),
                    FixedUpdate = Find(type, "FixedUpdate"),
                    Update = Find(type, "Update"),
                    LateUpdate = Find(type, "LateUpdate"),
                    OnGUI = Find(type, "OnGUI"),
                    OnDisable = Find(type, "OnDisable"),
                    OnDestroy = Find(type, "OnDestroy"),
                    OnApplicationQuit = Find(type, "OnApplicationQuit"),
                };
                m.RunsInFrame = m.Start != null || m.FixedUpdate != null || m.Update != null || m.LateUpdate != null
                    || m.OnGUI != null || m.OnApplicationQuit != null;
                s_Cache[type] = m;
            }
            return m;
        }

        // The most derived parameterless instance method of that name below UnityEngine.Object.
        private static MethodInfo Find(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(name, kFlags, null, Type.EmptyTypes, null);
                if (m != null && !m.IsAbstract && !m.ContainsGenericParameters)
                {
                    return m;
                }
            }
            return null;
        }

        // Candidate receivers: per parameter count (0 and 1), the most derived declaration.
        private static MethodInfo[] Receivers(Type type, string name)
        {
            if (s_Receivers.TryGetValue((type, name), out MethodInfo[] found))
            {
                return found;
            }
            List<MethodInfo> list = new List<MethodInfo>();
            HashSet<string> seen = new HashSet<string>();
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(kFlags))
                {
                    if (m.Name != name || m.IsAbstract || m.ContainsGenericParameters)
                    {
                        continue;
                    }
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length > 1)
                    {
                        continue;
                    }
                    string signature = ps.Length == 0 ? "" : ps[0].ParameterType.FullName;
                    if (seen.Add(signature))
                    {
                        list.Add(m);
                    }
                }
            }
            found = list.ToArray();
            s_Receivers[(type, name)] = found;
            return found;
        }

        internal static MethodInfo FindReceiver(Type type, string name, object value, bool hasValue, out object[] args)
        {
            MethodInfo none = null;
            MethodInfo withValue = null;
            MethodInfo anyOne = null;
            foreach (MethodInfo m in Receivers(type, name))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    none = none ?? m;
                    continue;
                }
                Type p = ps[0].ParameterType;
                anyOne = anyOne ?? m;
                bool fits = value == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(value);
                if (fits && withValue == null)
                {
                    withValue = m;
                }
            }
            if (hasValue && withValue != null)
            {
                args = new object[] { value };
                return withValue;
            }
            if (none != null)
            {
                args = null;
                return none;
            }
            if (!hasValue && anyOne != null)
            {
                Type p = anyOne.GetParameters()[0].ParameterType;
                args = new object[] { p.IsValueType ? Activator.CreateInstance(p) : null };
                return anyOne;
            }
            args = null;
            return null;
        }
    }
}
