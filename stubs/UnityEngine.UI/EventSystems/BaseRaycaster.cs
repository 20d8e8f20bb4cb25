// Stand-in for UnityEngine.EventSystems.BaseRaycaster (Unity UI package): a raycaster registers
// itself while enabled so that EventSystem.RaycastAll can ask every active one.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
        #region Registered raycasters (Unity keeps these in its RaycasterManager)

        internal static readonly List<BaseRaycaster> s_Raycasters = new List<BaseRaycaster>();

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);

        public abstract Camera eventCamera { get; }

        public virtual int sortOrderPriority
        {
            get { return int.MinValue; }
        }

        public virtual int renderOrderPriority
        {
            get { return int.MinValue; }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            if (!s_Raycasters.Contains(this))
            {
                s_Raycasters.Add(this);
            }
        }

        protected override void OnDisable()
        {
            s_Raycasters.Remove(this);
            base.OnDisable();
        }

        public override string ToString()
        {
            return "Name: " + gameObject + "\n" +
                "eventCamera: " + eventCamera + "\n" +
                "sortOrderPriority: " + sortOrderPriority + "\n" +
                "renderOrderPriority: " + renderOrderPriority;
        }

        #endregion
    }
}
