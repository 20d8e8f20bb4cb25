// Stand-in for UnityEngine.ScriptableObject (Unity engine): a data object outside the scene. CreateInstance runs
// Awake and OnEnable; Destroy runs OnDisable and OnDestroy. Resources.Load<T> fills one from "<path>.json".
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            ScriptableObject so = CreateUnawakened(typeof(T));
            if (so is null)
            {
                return null;
            }
            SendCreated(so);
            return (T)so;
        }

        // A new instance whose Awake/OnEnable have not run yet (filled in first by Resources or Instantiate).
        internal static ScriptableObject CreateUnawakened(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + (type == null ? "null" : type.FullName) + " couldn't be created because it is not a ScriptableObject type or is abstract.");
                return null;
            }
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }

        internal static void SendCreated(ScriptableObject so)
        {
            Messages m = Messages.Of(so.GetType());
            World.SendLifecycle(so, m.Awake);
            World.SendLifecycle(so, m.OnEnable);
        }
    }
}
