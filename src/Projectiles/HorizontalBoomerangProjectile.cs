/*
 * Runs a two-phase horizontal boomerang: _startDirection marks the outward flight,
 * _returnDirection the return, and Movement checks them each step. Distance is measured through x
 * only, from the owner or, when IsInitProjectilePoint is set, from the spawn point stored in
 * Initialization. Outward travel uses base movement in the facing direction. After the pause, the
 * direction is pointed back toward the reference point, and the collider can optionally be toggled
 * so the same targets can be hit again.
 */
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix.Projectiles
{
	/// <summary>
	/// Flies straight out to MaxDistance, waits StopDuration, then returns horizontally and
	/// despawns within MinDistance or once it has passed its return point.
	/// </summary>
	public class HorizontalBoomerangProjectile : Projectile
	{
		public override ProjectileMotionTypes Motion
		{
			get
			{
				return ProjectileMotionTypes.HorizontalBoomerang;
			}
		}

		//=====================================================================
		// 변수
		//=====================================================================
		[Tooltip("발사체의 시전 위치가 플레이어 기준이 아니라 생성 기준으로 설정합니다.")]
		public bool IsInitProjectilePoint;
		[Tooltip("부메랑이 끝에 가서 멈춰있는 시간을 정의합니다.")]
		public float StopDuration;
		[Tooltip("부메랑이 최대로 날아갈 수 있는 거리를 정의합니다.")]
		public float MaxDistance;
		[Tooltip("부메랑이 최소로 돌아올 수 있는 거리를 정의합니다.")]
		public float MinDistance = 0.1f;
		[Tooltip("발사체가 최대 거리까지 가면 충돌체를 껐다 켭니다.\n갈 때와 올 때 영역 내 같은 목표에게 피해를 입힐 수 있습니다.")]
		public bool UseFlickerColliderOnStop;
		public float DereaseValue;

		private float _distanceToTarget;
		private Vector2 _directionToOwner;
		private float _stopElapsedTime;
		private bool _startDirection;
		private bool _returnDirection;
		private Vector3 _initPoint;

		//=====================================================================
		// 오버라이딩 함수
		//=====================================================================
		public override void Initialization()
		{
			base.Initialization();

			_stopElapsedTime = 0f;
			_startDirection = true;
			_initPoint = transform.position;
		}

		protected override void SetDirection(Vector2 newDirection)
		{
			// The incoming direction is ignored. Outward flight is always purely left or right,
			// following facing.
			if (_isFacingRight)
			{
				Direction = Vector2.right;
			}
			else
			{
				Direction = Vector2.left;
			}
		}

		private void SetDirectionToOwner()
		{
			if (IsInitProjectilePoint)
			{
				_directionToOwner = (_initPoint - position).normalized;
			}
			else
			{
				_directionToOwner = (Owner.position - position).normalized;
			}
			// Zeroing y keeps the return horizontal even when the reference point sits higher or
			// lower.
			_directionToOwner = _directionToOwner.ApplyY(0f);
			Direction = _directionToOwner;
		}

		//=====================================================================
		// 기능
		//=====================================================================
		public override void Movement()
		{
			_distanceToTarget = GetDistanceToTarget();
			if (_startDirection)
			{
				// Reaching MaxDistance stops base movement. The pause timer then adds fixed
				// timesteps: StopDuration 0.5 at 0.02 s takes 25 steps.
				if (_distanceToTarget < MaxDistance)
				{
					base.Movement();
				}
				else
				{
					if (_stopElapsedTime < StopDuration)
					{
						_stopElapsedTime += Time.fixedDeltaTime;
					}
					else
					{
						_startDirection = false;
						_returnDirection = true;
						SetDirectionToOwner();

						if (UseFlickerColliderOnStop)
						{
							FlickerColliderOnStop();
						}
					}
				}
			}
			else if (_returnDirection)
			{
				// With MinDistance zero, this branch never despawns the projectile, and it keeps
				// flying past the reference point.
				if (MinDistance == 0f)
				{
					base.Movement();
				}
				else
				{
					// The dot product drops to zero or below once the projectile has crossed the
					// reference point, so overshooting in one step still despawns it.
					if (_distanceToTarget > MinDistance && Vector3.Dot((IsInitProjectilePoint ? _initPoint : Owner.position) - position, _directionToOwner) > 0f)
					{
						base.Movement();
					}
					else
					{
						Despawn();
					}
				}
			}
		}

		private float GetDistanceToTarget()
		{
			if (IsInitProjectilePoint)
			{
				return _initPoint.x.GetDifference(position.x);
			}

			return Owner.position.x.GetDifference(position.x);
		}

		private void FlickerColliderOnStop()
		{
			// The collider comes back one fixed timestep later, so targets still overlapping can
			// register a new trigger contact on the return flight.
			DeactivateCollider();
			CoroutineNextTimer(Time.fixedDeltaTime, ActivateCollider);
		}
	}
}
