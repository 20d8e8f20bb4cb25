/*
 * Flies a projectile along a parabolic arc from its spawn point to _targetPosition. Each Movement
 * step advances x toward the target by a fixed fraction of the horizontal span. It then takes y
 * from a straight line between the two endpoints and lifts it by an arc term that peaks at the
 * midpoint. The step records Velocity for sprite orientation and hits once the projectile is close
 * to the target. SetTargetPosition moves a target that shares the spawn x, so the horizontal span
 * is not zero.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
    public class TSParabolaProjectile : Projectile
    {
        //-- Variables
        public float ArcHieght;
        /// <summary>
        /// Used as the tolerance for both the 2D distance to the target and the x difference in
        /// DetermineHit.
        /// </summary>
        public float OnHitDistance = 0.05f;

        // 다음 위치
        private Vector3 _nextPosition = Vector3.zero;

        // 범위
        private float _distance = 0;

        private float _nextPositionX = 0f;
        private float _nextPositionY = 0f;

        private float _basePositionY = 0f;  // 목표 지점에서의 y 좌표
        private float _arcPositionY = 0f;   // 포물선이 그려질 때, 날아가고 있는 y좌표

        //-- Property
        public override ProjectileMotionTypes Motion => ProjectileMotionTypes.Parabola;

        //-- Methods
        public override void Initialization()
        {
            base.Initialization();
        }

        public override void Movement()
        {
            // Because _distance is recomputed from the spawn and target points each step, a target
            // changed mid-flight reshapes the arc.
            _distance = Mathf.Abs(_targetPosition.x - _spawnPosition.x);                    // x축으로 떨어지는 문제를 쉽게 해결해줍니다.
            // The x step is _distance*Speed*fixedDeltaTime, so a whole flight takes about 1/Speed
            // seconds whatever the span. For example, Speed 2 means roughly 0.5 s.
            _nextPositionX = Mathf.MoveTowards(position.x, _targetPosition.x, _distance * Speed * Time.fixedDeltaTime);
            var x01 = TSValueEx.SafeDivide(Mathf.Abs(_nextPositionX - _spawnPosition.x), _distance, 1f);                               // 0 과 1 사이의 다음 x의 값(시작 지점으로 부터 다음 지점까지의 거리 / 전체 거리)

            // A->B에 직선으로 그어졌을 때 A -> B의 거리에서 중간 지점이 Y축에서 차지해야 할 위치
            _basePositionY = Mathf.Lerp(_spawnPosition.y, _targetPosition.y, x01);

            var currReach = Mathf.Abs(_nextPositionX - _spawnPosition.x);
            var targetReach = Mathf.Abs(_nextPositionX - _targetPosition.x);
            _arcPositionY = TSValueEx.SafeDivide(ArcHieght * currReach * targetReach, -0.25f * _distance * _distance, 0f);      // ax^2 + bx + c 구하기

            _nextPositionY = _basePositionY - _arcPositionY;

            // Keeps the current z so the projectile stays on its rendering plane.
            _nextPosition = new Vector3(_nextPositionX, _nextPositionY, transform.position.z);
            position = _nextPosition;
            OnMovement();

            if (DetermineHit())
                Hit();
        }

        private void OnMovement()
        {
            // Velocity feeds only RotateRenderer here.
            Velocity = _nextPosition - transform.position;
            RotateRenderer();
        }

        /// <summary>
        /// 타격 지점에 도달했는지 판별하는 함수
        /// </summary>
        private bool DetermineHit()
        {
            var targetDistance = Vector2.Distance(position, _targetPosition);
            // Both conditions must hold, so being close in 2D without matching the target's x does
            // not count as a hit.
            if (targetDistance < OnHitDistance && Mathf.Abs(_targetPosition.x - position.x) < OnHitDistance)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Left empty so the spawner's direction is ignored; the path comes only from the arc.
        /// </summary>
        protected override void SetDirection(Vector2 newDirection)
        {
        }

        public override void SetTargetPosition(Vector3 targetPosition, Vector3 offset)
        {
            _targetPosition = targetPosition;

            // If the target x equalled the spawn x, _distance would be zero. The target is shifted
            // by a random amount within half the collider width, or by 1 unit when there is no
            // collider.
            if (_targetPosition.x.IsEqual(_spawnPosition.x))
            {
                if (ProjectileCollider != null)
                {
                    var sizeX = ProjectileCollider.bounds.size.x;
                    _targetPosition.x += TSRandomEx.Range(-sizeX * 0.5f, sizeX * 0.5f);
                }
                else
                {
                    _targetPosition.x += 1f;
                }
            }
        }

        private void RotateRenderer()
        {
            if (Renderer == null)
            {
                return;
            }

            if (UseRotate)
            {
                // UseRotate takes precedence over UseFlipX, so the two are never applied together.
                Renderer.transform.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(Velocity.y, Velocity.x) * Mathf.Rad2Deg);
            }
            else if (UseFlipX)
            {
                Renderer.flipX = (Velocity.x < 0f);
            }
        }
    }
}
