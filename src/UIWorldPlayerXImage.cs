/*
 * Image that bobs in place. When enabled, a DOTween local jump of height AnimValue is started on
 * the next frame and loops forever as a yoyo. When disabled, the tween is rewound and killed.
 */
using DG.Tweening;
using ObmeRix.UserInterface;

namespace ObmeRix
{
    public class UIWorldPlayerXImage : XImage
    {
        public float AnimValue;
        public float AnimTime;
        public float AnimPower;

        private UnityEngine.Vector3 _originPoint;

        protected override void OnEnabled()
        {
            base.OnEnabled();

            // The jump target reads anchoredPosition3D when DotAnim runs, so it starts from the
            // position held one frame after enabling.
            CoroutineNextFrame(DotAnim);
        }

        protected void OnDisable()
        {
            // Rewinding before killing returns the rect to its start point, so the next enable
            // bobs from the original spot instead of a mid-jump position.
            _ = rectTransform.DORewind();
            _ = rectTransform.DOKill();
        }

        private void DotAnim()
        {
            rectTransform.DOLocalJump(new UnityEngine.Vector3(anchoredPosition3D.x, anchoredPosition3D.y + AnimValue), AnimPower, numJumps: 1, AnimTime).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        }
    }
}
