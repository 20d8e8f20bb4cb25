// Stand-in for UnityEngine.Component (Unity engine): something attached to a GameObject. Forwards name, tag,
// transform, GetComponent* and SendMessage to its GameObject, as in Unity.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        [NonSerialized] internal GameObject m_GameObject;
        // Life-cycle state kept by World.
        [NonSerialized] internal bool m_Awoken;
        [NonSerialized] internal bool m_Started;
        [NonSerialized] internal bool m_Live;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.m_Transform;

        internal override string GetName()
        {
            return m_GameObject?.name;
        }

        internal override void SetName(string value)
        {
            if (!(m_GameObject is null))
            {
                m_GameObject.name = value;
            }
        }

        public string tag
        {
            get => m_GameObject.tag;
            set => m_GameObject.tag = value;
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        // Behaviour overrides this with its enabled flag; other components are always on.
        internal virtual bool IsEnabledFlag => true;

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>(false);

        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
    }
}
