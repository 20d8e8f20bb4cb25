// Stand-in engine internals (no Unity API): the live object registry behind GameObject / Component /
// Transform. Keeps every GameObject and the root order, runs Awake / OnEnable / OnDisable / OnDestroy as objects
// are added, activated, re-parented and destroyed, the per-frame message phases that Engine.Frame drives, deferred
// Destroy, Find and SendMessage. A message that throws is logged with Debug.LogException and the rest go on.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class World
    {
        private struct PendingDestroy
        {
            public Object Target;
            public double DueTime;
        }

        private static readonly List<GameObject> s_All = new List<GameObject>();
        private static readonly List<Transform> s_Roots = new List<Transform>();
        // Components whose OnEnable has run and that are still enabled and active, in enabling order (only types
        // with Start / FixedUpdate / Update / LateUpdate / OnGUI / OnApplicationQuit).
        private static readonly List<Component> s_Live = new List<Component>();
        private static readonly List<PendingDestroy> s_PendingDestroy = new List<PendingDestroy>();

        // While above zero (Instantiate building a copy), new objects are not activated.
        internal static int s_SuspendActivation;

        #region registry

        internal static void Register(GameObject go)
        {
            s_All.Add(go);
            s_Roots.Add(go.m_Transform);
            go.m_Scene = SceneManager.CreationHandle;
        }

        internal static List<Transform> SiblingList(Transform t)
        {
            return t.m_Parent is null ? s_Roots : t.m_Parent.m_Children;
        }

        internal static List<GameObject> RootsOfScene(int sceneHandle)
        {
            List<GameObject> result = new List<GameObject>();
            foreach (Transform root in s_Roots)
            {
                if (root.m_GameObject.m_Scene == sceneHandle && root.IsAlive)
                {
                    result.Add(root.m_GameObject);
                }
            }
            return result;
        }

        #endregion

        #region hierarchy

        internal static void SetParent(Transform child, Transform parent, bool worldPositionStays)
        {
            if (child.m_Destroyed || ReferenceEquals(child.m_Parent, parent))
            {
                return;
            }
            if (!(parent is null) && parent.IsChildOf(child))
            {
                Debug.LogError("Cannot make '" + child.name + "' a child of its own descendant '" + parent.name + "'.");
                return;
            }
            Vector3 worldPosition = child.position;
            Quaternion worldRotation = child.rotation;
            Vector3 worldScale = child.lossyScale;
            int oldScene = child.m_GameObject.scene.handle;

            SiblingList(child).Remove(child);
            child.m_Parent = parent;
            SiblingList(child).Add(child);
            if (parent is null)
            {
                child.m_GameObject.m_Scene = oldScene;
            }

            if (worldPositionStays)
            {
                child.position = worldPosition;
                child.rotation = worldRotation;
                Vector3 parentScale = parent is null ? Vector3.one : parent.lossyScale;
                child.m_LocalScale = new Vector3(
                    parentScale.x == 0f ? child.m_LocalScale.x : worldScale.x / parentScale.x,
                    parentScale.y == 0f ? child.m_LocalScale.y : worldScale.y / parentScale.y,
                    parentScale.z == 0f ? child.m_LocalScale.z : worldScale.z / parentScale.z);
            }
            RefreshActiveState(child.m_GameObject);
        }

        #endregion

        #region components

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type.IsInterface)
            {
                Debug.LogError("AddComponent asking for invalid type '" + (type == null ? "null" : type.FullName) + "'.");
                return null;
            }
            if (go.m_Destroyed)
            {
                return null;
            }
            if (type == typeof(Transform))
            {
                return go.m_Transform;
            }
            if (type == typeof(RectTransform))
            {
                return EnsureRectTransform(go);
            }
            if (type.IsDefined(typeof(DisallowMultipleComponent), true) && !(go.GetComponent(type) is null))
            {
                Debug.LogError("Can't add component '" + type.Name + "' to " + go.name + " because such a component is already added to the game object!");
                return null;
            }
            // Only the first type of each RequireComponent, m_Type0, is added in this stub, unlike
            // Unity, which adds every type the attribute names, up to three.
            foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                Type required = require.m_Type0;
                if (required != null && go.GetComponent(required) is null && !required.IsAbstract)
                {
                    AddComponent(go, required);
                }
            }

            Component c = Attach(go, type);
            if (c is null)
            {
                return null;
            }
            if (s_SuspendActivation == 0 && go.m_ActiveCached)
            {
                c.m_Awoken = true;
                SendLifecycle(c, Messages.Of(c.GetType()).Awake);
                RefreshEnabledState(c);
            }
            return c;
        }

        // Creates the component and puts it on the object without any message.
        internal static Component Attach(GameObject go, Type type)
        {
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            c.m_GameObject = go;
            go.m_Components.Add(c);
            return c;
        }

        private static RectTransform EnsureRectTransform(GameObject go)
        {
            if (go.m_Transform is RectTransform existing)
            {
                return existing;
            }
            Transform old = go.m_Transform;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = go;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            List<Transform> siblings = SiblingList(old);
            int index = siblings.IndexOf(old);
            rt.m_Parent = old.m_Parent;
            siblings[index] = rt;
            foreach (Transform child in old.m_Children)
            {
                child.m_Parent = rt;
                rt.m_Children.Add(child);
            }
            old.m_Children.Clear();
            rt.SetLocalPosition(old.GetLocalPosition());
            go.m_Components[0] = rt;
            go.m_Transform = rt;
            old.m_Destroyed = true;
            return rt;
        }

        #endregion

        #region activation

        // Brings the life cycle of go and its children in line with activeInHierarchy.
        internal static void RefreshActiveState(GameObject go)
        {
            if (s_SuspendActivation > 0 || go.m_Destroyed || go.m_Dying)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            if (active == go.m_ActiveCached)
            {
                return;
            }
            go.m_ActiveCached = active;
            if (active)
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!go.m_ActiveCached)
                    {
                        return;
                    }
                    if (c.m_Destroyed)
                    {
                        continue;
                    }
                    if (!c.m_Awoken)
                    {
                        c.m_Awoken = true;
                        SendLifecycle(c, Messages.Of(c.GetType()).Awake);
                        if (!go.m_ActiveCached)
                        {
                            return;
                        }
                    }
                    RefreshEnabledState(c);
                }
            }
            else
            {
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (c.m_Live)
                    {
                        Disable(c);
                    }
                }
                Coroutines.StopAllOn(go);
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                RefreshActiveState(child.m_GameObject);
            }
        }

        // Runs OnEnable / OnDisable when a component's enabled flag no longer matches its state.
        internal static void RefreshEnabledState(Component c)
        {
            GameObject go = c.m_GameObject;
            if (c.m_Destroyed || go is null || !c.m_Awoken)
            {
                return;
            }
            bool should = go.m_ActiveCached && c.IsEnabledFlag;
            if (should && !c.m_Live)
            {
                Messages messages = Messages.Of(c.GetType());
                c.m_Live = true;
                if (messages.RunsInFrame)
                {
                    s_Live.Add(c);
                }
                SendLifecycle(c, messages.OnEnable);
            }
            else if (!should && c.m_Live)
            {
                Disable(c);
            }
        }

        private static void Disable(Component c)
        {
            c.m_Live = false;
            if (Messages.Of(c.GetType()).RunsInFrame)
            {
                s_Live.Remove(c);
            }
            SendLifecycle(c, Messages.Of(c.GetType()).OnDisable);
        }

        #endregion

        #region frame phases

        // Start for every live component not yet started; repeats for components that those Starts create.
        internal static void RunStartPhase()
        {
            for (int pass = 0; pass < 100; pass++)
            {
                bool any = false;
                foreach (Component c in s_Live.ToArray())
                {
                    if (c.m_Started || !c.m_Live || c.m_Destroyed)
                    {
                        continue;
                    }
                    c.m_Started = true;
                    any = true;
                    System.Reflection.MethodInfo start = Messages.Of(c.GetType()).Start;
                    if (start == null)
                    {
                        continue;
                    }
                    object result = Invoke(c, start, null);
                    if (result is IEnumerator routine && c is MonoBehaviour behaviour && behaviour.m_GameObject.activeInHierarchy)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        internal static void RunPhase(Func<Messages, System.Reflection.MethodInfo> pick)
        {
            foreach (Component c in s_Live.ToArray())
            {
                if (!c.m_Live || !c.m_Started || c.m_Destroyed)
                {
                    continue;
                }
                System.Reflection.MethodInfo m = pick(Messages.Of(c.GetType()));
                if (m != null)
                {
                    Invoke(c, m, null);
                }
            }
        }

        internal static void SendToLive(Func<Messages, System.Reflection.MethodInfo> pick)
        {
            foreach (Component c in s_Live.ToArray())
            {
                if (!c.m_Live || c.m_Destroyed)
                {
                    continue;
                }
                System.Reflection.MethodInfo m = pick(Messages.Of(c.GetType()));
                if (m != null)
                {
                    Invoke(c, m, null);
                }
            }
        }

        #endregion

        #region invocation

        internal static void SendLifecycle(Object target, System.Reflection.MethodInfo m)
        {
            if (m != null)
            {
                Invoke(target, m, null);
            }
        }

        internal static object Invoke(Object target, System.Reflection.MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, System.Reflection.BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e, target);
                return null;
            }
        }

        #endregion

        #region destroy

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead (" + obj.name + ").");
                return;
            }
            s_PendingDestroy.Add(new PendingDestroy { Target = obj, DueTime = Time.timeAsDouble + Math.Max(0f, delay) });
        }

        internal static void ProcessPendingDestroys()
        {
            for (int pass = 0; pass < 100 && s_PendingDestroy.Count > 0; pass++)
            {
                double now = Time.timeAsDouble;
                List<Object> due = new List<Object>();
                for (int i = s_PendingDestroy.Count - 1; i >= 0; i--)
                {
                    if (s_PendingDestroy[i].DueTime <= now)
                    {
                        due.Add(s_PendingDestroy[i].Target);
                        s_PendingDestroy.RemoveAt(i);
                    }
                }
                if (due.Count == 0)
                {
                    return;
                }
                due.Reverse();
                foreach (Object obj in due)
                {
                    DestroyNow(obj);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is null || obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                DestroyGameObject(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead (" + obj.name + ").");
            }
            else if (obj is Component c)
            {
                DestroyComponent(c);
            }
            else if (obj is ScriptableObject so)
            {
                Messages m = Messages.Of(so.GetType());
                SendLifecycle(so, m.OnDisable);
                SendLifecycle(so, m.OnDestroy);
                so.m_Destroyed = true;
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            if (c.m_Live)
            {
                Disable(c);
            }
            if (c is MonoBehaviour behaviour)
            {
                Coroutines.StopAll(behaviour);
            }
            if (c.m_Awoken)
            {
                SendLifecycle(c, Messages.Of(c.GetType()).OnDestroy);
            }
            c.m_GameObject?.m_Components.Remove(c);
            c.m_Destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            DeactivateForDestroy(go);
            SendOnDestroy(go);
            if (go.m_Destroyed)
            {
                return;
            }
            SiblingList(go.m_Transform).Remove(go.m_Transform);
            MarkDestroyed(go);
        }

        private static void DeactivateForDestroy(GameObject go)
        {
            go.m_Dying = true;
            go.m_ActiveCached = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Live)
                {
                    Disable(c);
                }
            }
            Coroutines.StopAllOn(go);
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                DeactivateForDestroy(child.m_GameObject);
            }
        }

        private static void SendOnDestroy(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Awoken && !c.m_Destroyed)
                {
                    SendLifecycle(c, Messages.Of(c.GetType()).OnDestroy);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                SendOnDestroy(child.m_GameObject);
            }
        }

        private static void MarkDestroyed(GameObject go)
        {
            go.m_Destroyed = true;
            s_All.Remove(go);
            foreach (Component c in go.m_Components)
            {
                c.m_Destroyed = true;
                c.m_Live = false;
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                MarkDestroyed(child.m_GameObject);
            }
        }

        // Destroys every object at once (Engine.Reset), including DontDestroyOnLoad ones.
        internal static void DestroyAll()
        {
            for (int pass = 0; pass < 10 && s_Roots.Count > 0; pass++)
            {
                foreach (Transform root in s_Roots.ToArray())
                {
                    DestroyNow(root.m_GameObject);
                }
            }
            foreach (GameObject go in s_All)
            {
                go.m_Destroyed = true;
            }
            s_All.Clear();
            s_Roots.Clear();
            s_Live.Clear();
            s_PendingDestroy.Clear();
            s_SuspendActivation = 0;
        }

        // Destroys the roots of a scene that is being unloaded (SceneManager).
        internal static void DestroyScene(int sceneHandle)
        {
            foreach (GameObject root in RootsOfScene(sceneHandle))
            {
                DestroyNow(root);
            }
        }

        #endregion

        #region find

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            bool wantsGameObjects = type.IsAssignableFrom(typeof(GameObject));
            foreach (GameObject go in s_All.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                if (wantsGameObjects)
                {
                    yield return go;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static Component FindInChildren(GameObject go, Type type, bool includeInactive)
        {
            if (go.m_Destroyed || (!includeInactive && !go.activeInHierarchy))
            {
                return null;
            }
            foreach (Component c in go.m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                Component found = FindInChildren(child.m_GameObject, type, includeInactive);
                if (!(found is null))
                {
                    return found;
                }
            }
            return null;
        }

        internal static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> results)
        {
            if (go.m_Destroyed || (!includeInactive && !go.activeInHierarchy))
            {
                return;
            }
            foreach (Component c in go.m_Components)
            {
                if (!c.m_Destroyed && type.IsInstanceOfType(c))
                {
                    results.Add(c);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children)
            {
                CollectInChildren(child.m_GameObject, type, includeInactive, results);
            }
        }

        internal static Component FindInParent(GameObject go, Type type, bool includeInactive)
        {
            for (Transform t = go.m_Transform; !(t is null); t = t.m_Parent)
            {
                GameObject current = t.m_GameObject;
                if (current.m_Destroyed || (!includeInactive && !current.activeInHierarchy))
                {
                    continue;
                }
                foreach (Component c in current.m_Components)
                {
                    if (!c.m_Destroyed && type.IsInstanceOfType(c))
                    {
                        return c;
                    }
                }
            }
            return null;
        }

        #endregion

        #region messages

        internal static void SendMessage(GameObject go, string methodName, object value, bool hasValue, SendMessageOptions options)
        {
            if (go.m_Destroyed || !go.activeInHierarchy)
            {
                return;
            }
            bool received = false;
            foreach (Component c in go.m_Components.ToArray())
            {
                if (c.m_Destroyed || c is Transform)
                {
                    continue;
                }
                System.Reflection.MethodInfo m = Messages.FindReceiver(c.GetType(), methodName, value, hasValue, out object[] args);
                if (m == null)
                {
                    continue;
                }
                received = true;
                Invoke(c, m, args);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!", go);
            }
        }

        #endregion
    }
}
