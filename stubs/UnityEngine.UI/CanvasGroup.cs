// Stand-in for UnityEngine.CanvasGroup (Unity engine, UI module): alpha and the raycast-blocking
// flag for a UI subtree. GraphicRaycaster skips graphics under a group that does not block raycasts.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour, ICanvasRaycastFilter
    {
        private float m_Alpha = 1f;
        private bool m_BlocksRaycasts = true;

        /// <summary>
        /// Clamped to 0..1.
        /// </summary>
        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }

        public bool blocksRaycasts
        {
            get { return m_BlocksRaycasts; }
            set { m_BlocksRaycasts = value; }
        }

        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            return blocksRaycasts;
        }
    }
}
