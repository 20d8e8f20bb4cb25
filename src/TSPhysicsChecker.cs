/*
 * Once ActivatePhysics is called, checks a Rigidbody2D on every physics step for contact with a
 * layer in CollisionLayerMask and for zero velocity. On each hit it raises a UnityEvent, plays a
 * feedback and logs. Either condition can optionally switch the checker off again, which also
 * zeroes the body's velocity. Until it is switched off, a condition that keeps holding fires its
 * event again on every FixedUpdate.
 */
using BeldeRen;
using ObmeRix.Feedbacks;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// 2D 물리 상태를 검사하는 컴포넌트
    /// </summary>
    public class TSPhysicsChecker : XBehaviour
    {
        public Rigidbody2D Body;
        public Collider2D Collider;
        public Animator Animator;

        public LayerMask CollisionLayerMask;
        public bool DisablePhysicsOnCollision = false;
        public bool DisablePhysicsOnVelocityZero = false;

        public UnityEvent OnCollision;
        public UnityEvent OnVelocityZero;

        public TSFeedbacks CollisionFeedback;
        public TSFeedbacks VelocityZeroFeedback;

        /// <summary>
        /// This starts false, so nothing is checked until ActivatePhysics runs. Only that method
        /// sets it to true, and only DeactivatePhysics clears it.
        /// </summary>
        private bool _isActivable = false;

        #region 자동 설정

        public override void AutoGetComponents()
        {
            Body = GetComponent<Rigidbody2D>();
            Collider = GetComponent<Collider2D>();
        }

        public override void AutoSetting()
        {
            CollisionLayerMask = TSLayers.Mask.Platforms;
        }

        #endregion 자동 설정

        #region 업데이트

        private void FixedUpdate()
        {
            if (_isActivable == true)
            {
                if (Body.IsTouchingLayers(CollisionLayerMask))
                {
                    // 레이어 마스크에 포함된 레이어와 충돌했을 때
                    CallOnCollisionEvent();
                }

                // This check still runs when the collision branch above has just deactivated the
                // checker in the same step. It then reads the velocity that DeactivatePhysics set
                // to zero, so both events can fire in one FixedUpdate.
                if (Body.velocity.IsZero())
                {
                    CallOnZeroVelocityEvent();
                }
            }
        }

        #endregion 업데이트

        /// <summary>
        /// 물리 검사기를 활성화합니다.
        /// </summary>
        public void ActivatePhysics()
        {
            _isActivable = true;
            Log.Info(LogTags.DropObject,
                "드랍 오브젝트의 물리 검사기를 활성화합니다.");
        }

        /// <summary>
        /// 물리 검사기를 비활성화합니다.
        /// </summary>
        private void DeactivatePhysics()
        {
            if (Body != null)
            {
                // Clears any movement the body had at the moment the checker turns off.
                Body.velocity = Vector2.zero;
            }

            _isActivable = false;
            Log.Info(LogTags.DropObject,
                "드랍 오브젝트의 물리 검사기를 비활성화합니다.");
        }

        /// <summary>
        /// 충돌 이벤트를 호출합니다.
        /// </summary>
        private void CallOnCollisionEvent()
        {
            // 충돌 이벤트 호출
            OnCollision?.Invoke();

            // 이펙트 재생
            CollisionFeedback?.PlayFeedbacks();

            Log.Info(LogTags.DropObject,
                "드랍 오브젝트의 물리 검사기에서 충돌을 감지했습니다.");

            // With DisablePhysicsOnCollision false, a body resting on a platform reaches this
            // method on every physics step.
            if (DisablePhysicsOnCollision == true)
            {
                DeactivatePhysics();
            }
        }

        /// <summary>
        /// Velocity가 0이 됨을 감지했을 때의 이벤트를 호출합니다.
        /// </summary>
        private void CallOnZeroVelocityEvent()
        {
            // Velocity 0 이벤트 호출
            OnVelocityZero?.Invoke();

            // 이펙트 재생
            VelocityZeroFeedback?.PlayFeedbacks();

            Log.Info(LogTags.DropObject,
                "드랍 오브젝트의 물리 검사기에서 Velocity가 0이 됨을 감지했습니다.");

            if (DisablePhysicsOnVelocityZero == true)
            {
                DeactivatePhysics();
            }
        }
    }
}
