using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
    /// <summary>
    /// Launched by physics with a random angle and force, and only copies the rigidbody velocity
    /// each step.
    /// </summary>
    public class TSPhysicsProjectile : Projectile
    {
        [Range(0f, 180f)]
        public float DirectionalAngle = 0;

        [Range(0f, 180f)]
        public float AngleRange = 0;

        public bool ReverseDirection = false;

        public float SpeedMultiplier = 1f;

        public float SpeedMaxMultiplier = 1f;

        public bool IsDisablePhysicsOnCollision = false;

        //-- Variables
        private float _angle = 0;

        //-- Property
        public override ProjectileMotionTypes Motion => ProjectileMotionTypes.Physics;

        //-- Methods
        protected override void ResetValues()
        {
            base.ResetValues();

            if (RigidBody != null)
            {
                RigidBody.bodyType = RigidbodyType2D.Dynamic;
                RigidBody.velocity = Direction * Speed;
                RigidBody.simulated = true;
            }
        }

        protected override void SetDirection(Vector2 newDirection)
        {
            if (DirectionCanBeChangedBySpawner)
            {
                if (RigidBody != null)
                {
                    // 일정 각도 내에서 랜덤한 값
                    _angle = DirectionalAngle + TSRandomEx.Range(-AngleRange, AngleRange);

                    if (ReverseDirection)
                    {
                        newDirection = newDirection.FlipX();
                    }

                    // 좌측인지 파악하여 앵글 90도 추가
                    if (newDirection.x < 0)
                    {
                        // Launching left adds 90 degrees, so the angle is mirrored only when it is
                        // 45.
                        _angle += 90f;
                    }

                    // 방향 벡터 계산에 필요한 축 교체 (유니티의 x, y축 90도 차이 보정)
                    Direction = (_angle.ToVector3() * Speed) * TSRandomEx.Range(SpeedMultiplier, SpeedMaxMultiplier);

                    Log.Info(LogTags.Projectile, "{0}, 발사체의 힘과 방향을 설정합니다. {1}", Name.ToLogString(), Direction);
                    // This force adds to the velocity set in ResetValues rather than replacing it.
                    RigidBody.AddForce(Direction);
                }

                if (FaceDirection)
                {
                    Flip();
                }
            }
        }

        public override void Movement()
        {
            // 본래 프로젝타일의 항목은 Direction, Distance 상태에 따른 Preset Position으로 변경하여
            // MoveTowards 방식으로 이동하지만 TSPhysics는 그렇지 않으므로 MoveTowards 방식을 호출하지 않습니다.

            // ProjectileV2에서는 Animator에 나타난 값(현재 속도)을 알기 위해서 현재 속도를 Animator에 보내도록 하였습니다.
            Velocity = RigidBody.velocity;
        }

        public override void StopMovement()
        {
            if (RigidBody != null)
            {
                RigidBody.simulated = false;
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            // Hitting an obstacle can freeze the body in place and turn off its collider.
            if (IsDisablePhysicsOnCollision && collision.gameObject.layer.IsInMask(TSLayers.Mask.Obstacles))
            {
                if (RigidBody != null)
                {
                    RigidBody.bodyType = RigidbodyType2D.Static;
                    RigidBody.velocity = Vector3.zero;
                    RigidBody.simulated = false;
                }
                DeactivateCollider();
            }
        }
    }
}
