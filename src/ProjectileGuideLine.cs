using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// The dotted line that shows where a character's projectile will go: from this point to the
    /// character's target, or Length ahead in the facing direction when there is no target. It
    /// shows for ShowTime seconds.
    /// </summary>
    public class ProjectileGuideLine : XBehaviour
    {
        public LineRenderer LineRenderer;
        public float Length = 10f;
        public float ShowTime = 0.5f;

        private TSCharacter _owner;
        private Coroutine _hideCoroutine;

        public override void AutoGetComponents()
        {
            LineRenderer = GetComponent<LineRenderer>();
        }

        protected void Awake()
        {
            if (LineRenderer == null)
            {
                LineRenderer = GetComponent<LineRenderer>();
            }

            _owner = GetComponentInParent<TSCharacter>();

            if (LineRenderer != null)
            {
                LineRenderer.enabled = false;
            }
        }

        public void Show()
        {
            if (LineRenderer == null)
            {
                return;
            }

            Vector3 start = transform.position;
            Vector3 end;
            if (_owner != null && _owner.TargetCharacter != null)
            {
                end = _owner.TargetCharacter.position;
            }
            else
            {
                bool isFacingRight = _owner == null || _owner.IsFacingRight;
                end = start + (isFacingRight ? Vector3.right : Vector3.left) * Length;
            }

            LineRenderer.positionCount = 2;
            LineRenderer.SetPosition(0, start);
            LineRenderer.SetPosition(1, end);
            LineRenderer.enabled = true;

            StopXCoroutine(ref _hideCoroutine);
            _hideCoroutine = CoroutineNextTimer(ShowTime, Hide);
        }

        private void Hide()
        {
            _hideCoroutine = null;
            LineRenderer.enabled = false;
        }
    }
}
