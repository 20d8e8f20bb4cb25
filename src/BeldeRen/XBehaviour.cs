using System.Collections;
using UnityEngine;
using UnityEngine.Events;

namespace BeldeRen
{
    /// <summary>
    /// Base of the studio's behaviours. It turns Unity's messages into overridable hooks:
    /// OnEnable -> OnEnabled, OnDisable -> OnDisabled, Start -> OnStart (then IsStarted is set),
    /// OnDestroy -> OnRelease. It declares no Awake, so each subclass declares its own.
    /// Global events are registered once from OnStart and unregistered once from OnRelease, so a
    /// registration lasts the object's lifetime (a pooled object keeps it while despawned) and the
    /// pair always matches. The Auto* methods are editor-time helpers that fill serialized fields;
    /// nothing here calls them at run time.
    /// </summary>
    public class XBehaviour : MonoBehaviour
    {
        private RectTransform _rectTransform;
        private bool _isRegisteredGlobalEvent;

        /// <summary>
        /// False until Start has run OnStart. The first OnEnabled comes before it.
        /// </summary>
        public bool IsStarted { get; private set; }

        #region Editor helpers

        public virtual void AutoGetComponents()
        {
        }

        public virtual void AutoSetting()
        {
        }

        public virtual void AutoNaming()
        {
        }

        public virtual void AutoAddComponents()
        {
        }

        #endregion

        #region Life cycle

        protected void OnEnable()
        {
            OnEnabled();
        }

        protected void Start()
        {
            OnStart();
            IsStarted = true;
        }

        protected void OnDisable()
        {
            OnDisabled();
        }

        protected void OnDestroy()
        {
            OnRelease();
        }

        protected virtual void OnEnabled()
        {
        }

        protected virtual void OnDisabled()
        {
        }

        /// <summary>
        /// Registers the global events. An override that skips base.OnStart registers nothing.
        /// </summary>
        protected virtual void OnStart()
        {
            if (!_isRegisteredGlobalEvent)
            {
                _isRegisteredGlobalEvent = true;
                RegisterGlobalEvent();
            }
        }

        /// <summary>
        /// Unregisters the global events when OnStart registered them.
        /// </summary>
        protected virtual void OnRelease()
        {
            if (_isRegisteredGlobalEvent)
            {
                _isRegisteredGlobalEvent = false;
                UnregisterGlobalEvent();
            }
        }

        protected virtual void RegisterGlobalEvent()
        {
        }

        protected virtual void UnregisterGlobalEvent()
        {
        }

        #endregion

        #region Coroutine

        /// <summary>
        /// Starts the routine only while the object is active in the hierarchy (Unity refuses a
        /// coroutine on an inactive object) and returns null otherwise.
        /// </summary>
        public Coroutine StartXCoroutine(IEnumerator routine)
        {
            if (routine == null || !gameObject.activeInHierarchy)
            {
                return null;
            }

            return StartCoroutine(routine);
        }

        /// <summary>
        /// Stops the routine if it is running and clears the handle.
        /// </summary>
        public void StopXCoroutine(ref Coroutine coroutine)
        {
            if (coroutine != null)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
        }

        /// <summary>
        /// Runs the action on the next frame.
        /// </summary>
        public Coroutine CoroutineNextFrame(UnityAction action)
        {
            return StartXCoroutine(NextFrame(action));
        }

        /// <summary>
        /// Runs the action after delay seconds of scaled time; with no delay it runs at once
        /// (StageSystem counts a spawner's character right after StartSpawn with no wait time).
        /// </summary>
        public Coroutine CoroutineNextTimer(float delay, UnityAction action)
        {
            return StartXCoroutine(NextTimer(delay, action));
        }

        /// <summary>
        /// Runs the action after delay seconds of real time, unaffected by Time.timeScale.
        /// </summary>
        public Coroutine CoroutineNextRealTimer(float delay, UnityAction action)
        {
            return StartXCoroutine(NextRealTimer(delay, action));
        }

        private IEnumerator NextFrame(UnityAction action)
        {
            yield return null;
            action?.Invoke();
        }

        private IEnumerator NextTimer(float delay, UnityAction action)
        {
            if (0f < delay)
            {
                yield return new WaitForSeconds(delay);
            }
            action?.Invoke();
        }

        private IEnumerator NextRealTimer(float delay, UnityAction action)
        {
            yield return new WaitForSecondsRealtime(delay);
            action?.Invoke();
        }

        #endregion

        #region Find

        public T FindComponent<T>(string name)
        {
            return TSComponentEx.FindComponent<T>(this, name);
        }

        public T[] FindComponentsInChildren<T>(string name)
        {
            return TSComponentEx.FindComponentsInChildren<T>(this, name);
        }

        public T FindFirstParentComponent<T>()
        {
            return TSComponentEx.FindFirstParentComponent<T>(this);
        }

        public T FindFirstParentComponent<T>(Component component)
        {
            return TSComponentEx.FindFirstParentComponent<T>(component);
        }

        public T[] GetComponentsInOnlyChildren<T>()
        {
            return TSComponentEx.GetComponentsInOnlyChildren<T>(this);
        }

        public Transform FindTransform(string name)
        {
            return TSComponentEx.FindTransform(this, name);
        }

        public GameObject FindGameObject(string name)
        {
            return TSComponentEx.FindGameObject(this, name);
        }

        public Transform[] FindTransformsInChildren(string name)
        {
            return TSComponentEx.FindTransformsInChildren(this, name);
        }

        public Transform[] FindTransformsInChildrenWithName(string name)
        {
            return TSComponentEx.FindTransformsInChildrenWithName(this, name);
        }

        public string GetHierarchyName()
        {
            return TSComponentEx.GetHierarchyName(this);
        }

        public string GetHierarchyPath()
        {
            return TSComponentEx.GetHierarchyPath(this);
        }

        #endregion

        #region GameObject

        public bool ActiveSelf
        {
            get { return gameObject.activeSelf; }
        }

        public bool ActiveInHierarchy
        {
            get { return gameObject.activeInHierarchy; }
        }

        public void SetActive(bool value)
        {
            gameObject.SetActive(value);
        }

        public int Layer
        {
            get { return gameObject.layer; }
            set { gameObject.layer = value; }
        }

        /// <summary>
        /// Parses nameString into name. On failure name is left unchanged and false is returned.
        /// </summary>
        public bool ConvertTo<TEnum>(ref TEnum name, string nameString) where TEnum : struct
        {
            return TSEnumEx.ConvertTo(ref name, nameString);
        }

        /// <summary>
        /// Loads the data sheets when nothing is loaded yet, so a preview run outside the game
        /// (AutoSetting in the editor) can read them.
        /// </summary>
        public void LoadData()
        {
            if (!ObmeRix.Data.JsonDataManager.CheckLoaded())
            {
                ObmeRix.Data.JsonDataManager.Load();
            }
        }

        #endregion

        #region Transform

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public Vector3 localPosition
        {
            get { return transform.localPosition; }
            set { transform.localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return transform.localScale; }
            set { transform.localScale = value; }
        }

        public void ResetLocalTransform()
        {
            TSTransformEx.ResetLocalTransform(transform);
        }

        #endregion

        #region RectTransform

        /// <summary>
        /// Null on an object without a RectTransform.
        /// </summary>
        public RectTransform rectTransform
        {
            get
            {
                if (_rectTransform == null)
                {
                    _rectTransform = transform as RectTransform;
                }
                return _rectTransform;
            }
        }

        public Vector3 anchoredPosition3D
        {
            get { return rectTransform.anchoredPosition3D; }
            set { rectTransform.anchoredPosition3D = value; }
        }

        public Vector2 sizeDelta
        {
            get { return rectTransform.sizeDelta; }
            set { rectTransform.sizeDelta = value; }
        }

        /// <summary>
        /// Puts the object at the centre of its parent: centred anchors and pivot, zero offset.
        /// </summary>
        public void SetCenterAnchoredPosition()
        {
            if (rectTransform == null)
            {
                return;
            }

            Vector2 center = new Vector2(0.5f, 0.5f);
            rectTransform.anchorMin = center;
            rectTransform.anchorMax = center;
            rectTransform.pivot = center;
            rectTransform.anchoredPosition3D = Vector3.zero;
        }

        #endregion
    }
}
