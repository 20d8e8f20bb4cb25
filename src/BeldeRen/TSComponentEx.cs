using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// Lookups below a component by child name. A name is first tried as a path from this
    /// transform ("A/B"), then searched for by name through every descendant, depth first.
    /// </summary>
    public static class TSComponentEx
    {
        #region Find

        public static Transform FindTransform(this Component component, string name)
        {
            if (component == null || string.IsNullOrEmpty(name))
            {
                return null;
            }

            return FindChild(component.transform, name);
        }

        public static GameObject FindGameObject(this Component component, string name)
        {
            Transform found = FindTransform(component, name);
            if (found != null)
            {
                return found.gameObject;
            }
            return null;
        }

        /// <summary>
        /// The T on the named child, or default when the child or the component is missing.
        /// </summary>
        public static T FindComponent<T>(this Component component, string name)
        {
            Transform found = FindTransform(component, name);
            if (found != null)
            {
                return found.GetComponent<T>();
            }
            return default(T);
        }

        /// <summary>
        /// Every T under the named child, the child itself included, inactive objects too.
        /// </summary>
        public static T[] FindComponentsInChildren<T>(this Component component, string name)
        {
            Transform found = FindTransform(component, name);
            if (found != null)
            {
                return found.GetComponentsInChildren<T>(true);
            }
            return new T[0];
        }

        /// <summary>
        /// The first T on a parent, nearest first. The component's own object is not searched.
        /// </summary>
        public static T FindFirstParentComponent<T>(this Component component)
        {
            if (component == null)
            {
                return default(T);
            }

            Transform parent = component.transform.parent;
            while (parent != null)
            {
                T found = parent.GetComponent<T>();
                if (found != null && !found.Equals(null))
                {
                    return found;
                }
                parent = parent.parent;
            }
            return default(T);
        }

        /// <summary>
        /// Every T in the descendants, inactive ones too, leaving out the component's own object.
        /// </summary>
        public static T[] GetComponentsInOnlyChildren<T>(this Component component)
        {
            List<T> result = new List<T>();
            if (component == null)
            {
                return result.ToArray();
            }

            GameObject self = component.gameObject;
            T[] all = component.GetComponentsInChildren<T>(true);
            for (int i = 0; i < all.Length; i++)
            {
                Component found = all[i] as Component;
                if (found != null && found.gameObject == self)
                {
                    continue;
                }
                result.Add(all[i]);
            }
            return result.ToArray();
        }

        /// <summary>
        /// The direct children of the named child, in sibling order.
        /// </summary>
        public static Transform[] FindTransformsInChildren(this Component component, string name)
        {
            List<Transform> result = new List<Transform>();
            Transform found = FindTransform(component, name);
            if (found != null)
            {
                for (int i = 0; i < found.childCount; i++)
                {
                    result.Add(found.GetChild(i));
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Every descendant with exactly this name, depth first.
        /// </summary>
        public static Transform[] FindTransformsInChildrenWithName(this Component component, string name)
        {
            List<Transform> result = new List<Transform>();
            if (component != null)
            {
                CollectChildrenWithName(component.transform, name, result);
            }
            return result.ToArray();
        }

        /// <summary>
        /// GetComponent under the name the callers use for a lookup that allocates nothing.
        /// </summary>
        public static T GetComponentNoAlloc<T>(this Component component)
        {
            return component != null ? component.GetComponent<T>() : default(T);
        }

        #endregion

        #region Hierarchy

        /// <summary>
        /// "Parent/Name", or just the name at the root.
        /// </summary>
        public static string GetHierarchyName(this Component component)
        {
            if (component == null)
            {
                return string.Empty;
            }

            Transform parent = component.transform.parent;
            if (parent != null)
            {
                return parent.name + "/" + component.name;
            }
            return component.name;
        }

        /// <summary>
        /// Full path from the root, e.g. "Root/Child/Name".
        /// </summary>
        public static string GetHierarchyPath(this Component component)
        {
            if (component == null)
            {
                return string.Empty;
            }

            StringBuilder builder = new StringBuilder(component.name);
            Transform parent = component.transform.parent;
            while (parent != null)
            {
                builder.Insert(0, parent.name + "/");
                parent = parent.parent;
            }
            return builder.ToString();
        }

        #endregion

        #region Active

        /// <summary>
        /// Activates or deactivates the component's object. A null component is ignored.
        /// </summary>
        public static void SetActive(this Component component, bool isActive)
        {
            if (component != null)
            {
                component.gameObject.SetActive(isActive);
            }
        }

        #endregion

        #region Internal

        private static Transform FindChild(Transform parent, string name)
        {
            Transform found = parent.Find(name);
            if (found != null)
            {
                return found;
            }

            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }

                found = FindChild(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        private static void CollectChildrenWithName(Transform parent, string name, List<Transform> result)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    result.Add(child);
                }
                CollectChildrenWithName(child, name, result);
            }
        }

        #endregion
    }
}
