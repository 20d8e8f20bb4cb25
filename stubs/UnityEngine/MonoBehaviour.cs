// Stand-in for UnityEngine.MonoBehaviour (Unity engine): the base of scripts. Its messages (Awake, OnEnable,
// Start, Update, LateUpdate, FixedUpdate, OnGUI, OnDisable, OnDestroy, OnApplicationQuit ...) are found by
// name through reflection and run by World / Engine.Frame; coroutines run on the Coroutines scheduler.
using System;
using System.Collections;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
            {
                throw new ArgumentNullException(nameof(routine));
            }
            if (m_GameObject is null || !m_GameObject.activeInHierarchy || m_Destroyed)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (name ?? "") + "' is inactive!", this);
                return null;
            }
            return Coroutines.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine is null)
            {
                return;
            }
            Coroutines.Stop(routine);
        }
    }
}
