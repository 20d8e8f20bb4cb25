// Stand-in for UnityEngine.GameObject (Unity engine): a named node with an active flag, tag, layer, a Transform
// and components. AddComponent runs Awake (and OnEnable) at once when the object is active; activation changes
// run OnEnable/OnDisable down the hierarchy; GetComponent* and SendMessage behave as in Unity.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
        [NonSerialized] internal Transform m_Transform;
        [NonSerialized] internal bool m_ActiveSelf = true;
        // True while the object counts as active for the life cycle (Awake/OnEnable have been run for it).
        [NonSerialized] internal bool m_ActiveCached;
        // Set once Destroy has started on the object; it is never activated again.
        [NonSerialized] internal bool m_Dying;
        // Scene handle of a root object; children use their root's.
        [NonSerialized] internal int m_Scene;
        [NonSerialized] private string m_Name;
        [NonSerialized] private string m_Tag = "Untagged";
        [NonSerialized] private int m_Layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, null)
        {
        }

        public GameObject(string name, params Type[] components)
        {
            m_Name = name;
            bool wantsRect = false;
            if (components != null)
            {
                foreach (Type t in components)
                {
                    if (t == typeof(RectTransform))
                    {
                        wantsRect = true;
                    }
                }
            }
            m_Transform = wantsRect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            World.Register(this);
            World.RefreshActiveState(this);
            if (components != null)
            {
                foreach (Type t in components)
                {
                    if (t != typeof(Transform) && t != typeof(RectTransform))
                    {
                        AddComponent(t);
                    }
                }
            }
        }

        internal override string GetName()
        {
            return m_Name;
        }

        internal override void SetName(string value)
        {
            m_Name = value;
        }

        public Transform transform => m_Transform;

        public bool activeSelf => m_ActiveSelf;

        public bool activeInHierarchy
        {
            get
            {
                // A destroyed object simply reads as inactive here, whereas in Unity any member of
                // a destroyed GameObject throws MissingReferenceException.
                if (m_Destroyed || !m_ActiveSelf)
                {
                    return false;
                }
                Transform parent = m_Transform.m_Parent;
                return parent is null || parent.m_GameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            // This stub ignores calls on a destroyed object without a word, whereas Unity throws
            // MissingReferenceException.
            if (m_Destroyed || m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            World.RefreshActiveState(this);
        }

        public string tag
        {
            get => m_Tag;
            // This stub stores any string and turns null into Untagged, whereas Unity throws a
            // UnityException for a tag that is not defined in the tag manager.
            set => m_Tag = value ?? "Untagged";
        }

        public bool CompareTag(string tag)
        {
            return m_Tag == tag;
        }

        public int layer
        {
            get => m_Layer;
            set
            {
                if (value < 0 || value > 31)
                {
                    Debug.LogError("A game object can only be in one layer. The layer needs to be in the range [0...31]");
                    return;
                }
                m_Layer = value;
            }
        }

        public Scene scene
        {
            get
            {
                Transform t = m_Transform;
                while (!(t.m_Parent is null))
                {
                    t = t.m_Parent;
                }
                return new Scene(t.m_GameObject.m_Scene);
            }
        }

        #region components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return World.AddComponent(this, componentType);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T found && c.IsAlive)
                {
                    return found;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && c.IsAlive)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            foreach (Component c in m_Components)
            {
                if (c is T found && c.IsAlive)
                {
                    result.Add(found);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)World.FindInChildren(this, typeof(T), includeInactive);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<Component> found = new List<Component>();
            World.CollectInChildren(this, typeof(T), includeInactive, found);
            List<T> result = new List<T>();
            foreach (Component c in found)
            {
                result.Add((T)(object)c);
            }
            return result.ToArray();
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            return (T)(object)World.FindInParent(this, typeof(T), includeInactive);
        }

        #endregion

        #region messages

        public void SendMessage(string methodName, object value)
        {
            World.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            World.SendMessage(this, methodName, value, true, options);
        }

        #endregion
    }
}
