using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// The application object. One lives for the whole run: it survives scene loads, and a
    /// second one is destroyed as soon as it wakes. The app's own class boots the game in
    /// OnApplicationStart (from Awake, before any scene object starts) and finishes in
    /// OnApplicationStarted (from Start, once the first scene's objects have woken).
    /// </summary>
    public abstract class XGameApp : MonoBehaviour
    {
        /// <summary>
        /// The running app; null before the first one wakes and after it is destroyed.
        /// </summary>
        public static XGameApp Current { get; private set; }

        protected abstract void OnApplicationStart();

        protected abstract void OnApplicationStarted();

        protected virtual void Awake()
        {
            if (Current != null && Current != this)
            {
                Log.Warning("[XGameApp] 이미 실행 중인 앱이 있습니다. {0}", gameObject.name);
                Destroy(gameObject);
                return;
            }

            Current = this;
            DontDestroyOnLoad(gameObject);

            OnApplicationStart();
        }

        protected virtual void Start()
        {
            if (Current != this)
            {
                return;
            }

            OnApplicationStarted();
        }

        protected virtual void OnDestroy()
        {
            if (Current == this)
            {
                Current = null;
            }
        }
    }
}
