/*
 * Launches one debris piece. Setup rotates it at random, recentres it on its parent and fires it
 * with a random force angled by facing. A physics-step coroutine then stops simulation once it
 * halts and deactivates its animator. Nothing runs without Body.
 */
using System.Collections;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix {
    public class MonsterParts : XBehaviour {
        [Header("Monster Parts")]
        public Rigidbody2D Body;
        public XAnimator Animator;

        [Range(-90f, 90f)]
        public float MinAngle;

        [Range(-90f, 90f)]
        public float MaxAngle;

        [Range(0f, 360f)]
        public float MinRotate;

        [Range(0f, 360f)]
        public float MaxRotate;

        public float MinForcePower;
        public float MaxForcePower;
        /// <summary>
        /// Set by Setup and read by AddRandomForce to pick the launch angle or mirror it.
        /// </summary>
        bool _isFacingRight;

        public override void AutoGetComponents() {
            Body = GetComponent<Rigidbody2D>();
            Animator = GetComponentInChildren<XAnimator>();
        }

        public void Setup(bool facingRight) {
            _isFacingRight = facingRight;

            if (Body != null) {
                SetRandomRotation();
                ResetLocalPosition();
                AddRandomForce();
                StartXCoroutine(ProcessVelocityCheck());
            }
        }

        void SetRandomRotation() {
            // No rotation is applied while MaxRotate.IsZero() holds, whatever MinRotate is.
            if (!MaxRotate.IsZero()) {
                var rotate = TSRandomEx.Range(MinRotate, MaxRotate);
                Body.transform.Rotate(Vector3.forward, rotate);
            }
        }

        void ResetLocalPosition() {
            transform.localPosition = Vector3.zero;
        }

        void AddRandomForce() {
            if (Body != null) {
                Body.simulated = true;
                // Clears leftover velocity so a reused piece moves only from the new force.
                Body.velocity = Vector2.zero;

                // Facing left mirrors the range across the vertical, so MinAngle 30 and MaxAngle
                // 60 become 150 and 120.
                var angle = _isFacingRight ? TSRandomEx.Range(MinAngle, MaxAngle) : TSRandomEx.Range(180f - MinAngle, 180f - MaxAngle);
                var power = TSRandomEx.Range(MinForcePower, MaxForcePower);
                Body.AddForce(angle.ToVector3() * power);
            }
        }

        IEnumerator ProcessVelocityCheck() {
            var physicsWait = new WaitForFixedUpdate();
            // Velocity was just zeroed and the force acts only in the next step, so checking
            // before this wait would stop the piece at once.
            yield return physicsWait;

            while (Body.simulated) {
                yield return physicsWait;

                if (Body.velocity.IsZero()) {
                    Body.simulated = false;
                }
            }

            // Reached once the body has stopped and simulation is off.
            Animator.Deactivate();
        }
    }
}
