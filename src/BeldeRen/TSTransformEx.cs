/*
 * Extension overloads for a GameObject, a Transform or a Component that set local scale to one,
 * local position to zero and local rotation to identity. Afterwards the object sits exactly in its
 * parent's frame.
 */
using UnityEngine;

namespace BeldeRen
{
    public static class TSTransformEx
    {
        // GameObject.
        public static void ResetLocalTransform(this GameObject go)
        {
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
        }

        // Transform.
        public static void ResetLocalTransform(this Transform transform)
        {
            transform.localScale = Vector3.one;
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
        }

        // Component.
        public static void ResetLocalTransform(this Component component)
        {
            // A component's transform is the Transform of the GameObject it is attached to, so
            // this resets that object.
            component.transform.localScale = Vector3.one;
            component.transform.localPosition = Vector3.zero;
            component.transform.localRotation = Quaternion.identity;
        }
    }
}
