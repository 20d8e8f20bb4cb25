// Stand-in for DG.Tweening.ShortcutExtensions (DOTween plugin): tweens made straight from a Transform (move,
// scale, punch, jump) with the Transform as target, and DORewind and DOKill by target. Punch and local jumps
// work on localPosition / localScale, the others on world position, as DOTween does.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, endValue, duration).SetTarget(target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.To(() => target.localScale, x => target.localScale = x, new Vector3(endValue, endValue, endValue), duration).SetTarget(target);
        }

        /// <summary>Punches localPosition toward localPosition + punch and back.</summary>
        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10)
        {
            return DOTween.Register(new PunchTweener(() => target.localPosition, x => target.localPosition = x, punch, duration, vibrato, 1f)).SetTarget(target);
        }

        /// <summary>Punches localScale toward localScale + punch and back.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            return DOTween.Register(new PunchTweener(() => target.localScale, x => target.localScale = x, punch, duration, vibrato, elasticity)).SetTarget(target);
        }

        /// <summary>Moves localPosition to endValue while jumping numJumps times jumpPower high.</summary>
        public static Sequence DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            JumpTweener jump = new JumpTweener(() => target.localPosition, x => target.localPosition = x, endValue, jumpPower, numJumps, duration);
            return DOTween.Sequence().Insert(0f, jump).SetTarget(target);
        }

        /// <summary>Rewinds every tween with this target to its start values and pauses it. Returns how many.</summary>
        public static int DORewind(this Component target)
        {
            int count = 0;
            foreach (Tween tween in TweenManager.Snapshot())
            {
                if (tween.active && Equals(tween.target, target))
                {
                    tween.Rewind();
                    count++;
                }
            }
            return count;
        }

        /// <summary>Kills every tween with this target. Returns how many.</summary>
        public static int DOKill(this Component target)
        {
            return DOTween.Kill(target);
        }
    }
}
