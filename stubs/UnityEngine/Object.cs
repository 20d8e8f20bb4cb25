// Stand-in for UnityEngine.Object (Unity engine): the base of every engine object. A destroyed object
// compares equal to null and converts to false, as in Unity; Instantiate copies objects (see ObjectCloner),
// Destroy is deferred to the end of the frame and DestroyImmediate is at once (see World).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId = 0;

        [NonSerialized] private string m_Name;
        [NonSerialized] private readonly int m_InstanceID;
        [NonSerialized] internal bool m_Destroyed;

        public Object()
        {
            // Objects made at run time get negative ids in Unity; assets get positive ones.
            m_InstanceID = --s_NextInstanceId;
        }

        public string name
        {
            get => GetName();
            set => SetName(value);
        }

        /// <summary>
        /// The base returns the stored name even after the object is destroyed, whereas Unity
        /// throws a MissingReferenceException when name is read on a destroyed object.
        /// </summary>
        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value;
        }

        public int GetInstanceID()
        {
            return m_InstanceID;
        }

        internal bool IsAlive => !m_Destroyed;

        public override string ToString()
        {
            return (name ?? "") + " (" + GetType().FullName + ")";
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return CompareBaseObjects(this, null);
            }
            Object otherObject = other as Object;
            if (otherObject is null)
            {
                return false;
            }
            return CompareBaseObjects(this, otherObject);
        }

        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = lhs is null;
            bool rhsNull = rhs is null;
            if (lhsNull && rhsNull)
            {
                return true;
            }
            if (rhsNull)
            {
                return !lhs.IsAlive;
            }
            if (lhsNull)
            {
                return !rhs.IsAlive;
            }
            return ReferenceEquals(lhs, rhs);
        }

        public static implicit operator bool(Object exists)
        {
            return !CompareBaseObjects(exists, null);
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        #region Instantiate

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)ObjectCloner.Clone(original, null, false, null, null);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            return (T)ObjectCloner.Clone(original, parent, worldPositionStays, null, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)ObjectCloner.Clone(original, null, false, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return (T)ObjectCloner.Clone(original, parent, false, position, rotation);
        }

        #endregion

        #region Destroy

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (obj is null)
            {
                return;
            }
            World.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (obj is null)
            {
                return;
            }
            World.DestroyNow(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (target is null)
            {
                return;
            }
            GameObject go = target as GameObject;
            if (go is null && target is Component component)
            {
                go = component.gameObject;
            }
            if (go is null)
            {
                return;
            }
            if (!(go.transform.parent is null))
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_Scene = SceneManagement.SceneManager.DontDestroyOnLoadHandle;
        }

        #endregion

        #region Find

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object found in World.FindObjects(typeof(T)))
            {
                return (T)found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object found in World.FindObjects(typeof(T)))
            {
                result.Add((T)found);
            }
            return result.ToArray();
        }

        #endregion
    }
}
