// Stand-in for UnityEngine.EventSystems.UIBehaviour (Unity UI package): the base of every UI
// component; its life-cycle messages are protected virtuals that the UI classes override.
namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        protected virtual void OnEnable()
        {
        }

        protected virtual void Start()
        {
        }

        protected virtual void OnDisable()
        {
        }

        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Active in hierarchy and enabled.
        /// </summary>
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
