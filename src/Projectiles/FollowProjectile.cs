/*
 * Steers a projectile toward FollowTarget each physics step, then moves it in world space using
 * its speed, acceleration and optional gravity, and despawns it near the owner when its speed is
 * reversed.
 */
using UnityEngine;

namespace ObmeRix.Projectiles
{
	public class FollowProjectile : Projectile
	{
		public Transform FollowTarget { get; set; }

		//=====================================================================
		// 변수
		//=====================================================================

		public float MinDistance;


		//=====================================================================
		// 능력
		//=====================================================================
		public override void Movement()
		{
			base.Movement();

			if (FollowTarget != null)
			{
				Vector3 vector = FollowTarget.position - position;
				// Within MinDistance the method returns before moving. The projectile halts next
				// to the target and its speed stops accelerating.
				if (vector.magnitude < MinDistance)
				{
					return;
				}

				Direction = vector.normalized;
			}

			// Speed is scaled by 0.1 and by the fixed timestep: speed 50 at 0.02 s moves 0.1 units
			// per step.
			_movement = Direction * (_speed * 0.1f) * Time.fixedDeltaTime;
			if (UseGravity)
			{
				_movement.y -= GravityValue * RAYCAST_SKIN_SECURITY;
			}
			Velocity = _movement;

			transform.Translate(_movement, Space.World);

			_speed += Acceleration * Time.fixedDeltaTime;
			SetFacingRightByDirection();

			// 속도가 음수일수도 있으므로 적당히 설정해주세요!!
			if (ReverseSpeedForOwenrDespawn)
			{
				// With negative speed the projectile flies backward, and it despawns once it is
				// within 0.5 units of the owner.
				if (_speed < 0f && _owner != null &&
					Vector2.Distance(_owner.position, transform.position) < 0.5f)
				{
					Despawn();
				}
			}
		}
	}
}
