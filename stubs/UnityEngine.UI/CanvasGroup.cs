// Stand-in for UnityEngine.CanvasGroup (Unity engine, UI module): alpha, interactable and
// raycast-blocking flags for a UI subtree. GraphicRaycaster skips graphics under a group that does
// not block raycasts, and Selectable is not interactable under a non-interactable group.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        private float m_Alpha = 1f;
        private bool m_Interactable = true;
        private bool m_BlocksRaycasts = true;
        private bool m_IgnoreParentGroups;

        /// <summary>
        /// Clamped to 0..1.
        /// </summary>
        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }

        public bool ignoreParentGroups
        {
            get { return m_IgnoreParentGroups; }
            set { m_IgnoreParentGroups = value; }
        }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return blocksRaycasts;
        }
    }
}
