/*
 * Moves a projectile along an elliptical arc around a stored center for one 360-degree turn, then
 * despawns it. The start angle depends on the owner's facing. x uses the sine and y the cosine of
 * the angle, with separate X and Y offsets added to Radius. Halfway through, 180 degrees from the
 * start, the projectile can pause for StopDuration. SetCenterPoint must be called before Movement,
 * because centorPoint is the orbit origin; the position is copied once, so later moves of that
 * transform do not drag the orbit.
 */
using UnityEngine;

namespace ObmeRix.Projectiles
{
	public class BoomerangProjectile : Projectile
	{
		public override ProjectileMotionTypes Motion
		{
			get
			{
				return ProjectileMotionTypes.Boomerang;
			}
		}

		//=====================================================================
		// 변수
		//=====================================================================
		public float Radius;
		public float OffsetCircleX;
		public float OffsetCircleY;
		[Tooltip("부메랑이 끝에 가서 멈춰있는 시간을 정의합니다.")]
		public float StopDuration;
		[Tooltip("부메랑의 중심이 생성 될때 고정할지 여부를 결정합니다.")]
		public bool InitFixedPoint;

		private float _startDeg;
		private float _endDeg;
		private float _stopDuration;
		private bool _isTurn;

		private float _degree;
		private Transform _point;
		private Vector3 centorPoint;


		//=====================================================================
		// 오버라이딩
		//=====================================================================
		public override void Initialization()
		{
			base.Initialization();

			_stopDuration = StopDuration;
			_isTurn = false;
			SetDegree();
		}

		protected override void OnDisabled()
		{
			base.OnDisabled();
			DeactiveRenderer();
		}

		private void SetDegree()
		{
			// Facing left runs 90 → -270, starting right of the center (sin 90 = 1) and
			// decreasing. Facing right runs 270 → 630, starting left of the center (sin 270 = -1)
			// and increasing.
			if (!_owner.IsFacingRight)
			{
				_startDeg = 90f;
				_endDeg = -270f;
			}
			else
			{
				_startDeg = 270f;
				_endDeg = 630f;
			}

			_degree = _startDeg;
		}

		//=====================================================================
		// 기능
		//=====================================================================
		public override void Movement()
		{
			if (_endDeg < _startDeg)
			{
				// A StopDuration of exactly zero skips the pause logic entirely.
				if (_stopDuration == 0)
				{
					_degree -= Time.deltaTime * Speed;
				}
				else
				{
					// Once the angle passes the halfway point, movement halts while _stopDuration
					// counts down. After that, _isTurn blocks any further pause and the countdown
					// is refilled. _isTurn is reset only in Initialization.
					if (_isTurn == false && _degree < _startDeg - 180)
					{
						if (_stopDuration >= 0f)
						{
							_stopDuration -= Time.deltaTime;
							return;
						}

						_isTurn = true;
						_stopDuration = StopDuration;
					}

					_degree -= Time.deltaTime * Speed;
				}

				// Position is written only once the angle has moved past the start. Example:
				// Radius 2 and OffsetCircleX 1 at 360 degrees give x = 3·sin(2π) = 0 and y = 2 +
				// OffsetCircleY.
				if (_degree < _startDeg)
				{
					// 위치 회전
					float radians = _degree * Mathf.PI / 180f;
					float x = (Radius + OffsetCircleX) * Mathf.Sin(radians);
					float y = (Radius + OffsetCircleY) * Mathf.Cos(radians);
					transform.position = centorPoint + new Vector3(x, y);
				}

				// Past the end angle, the angle is reset and the projectile despawns after exactly
				// one full circle.
				if (_degree < _endDeg)
				{
					_degree = _startDeg;
					Despawn();
				}
			}
			else
			{
				if (_stopDuration == 0)
				{
					_degree += Time.deltaTime * Speed;
				}
				else
				{
					if (_isTurn == false && _degree > _startDeg + 180)
					{
						if (_stopDuration >= 0f)
						{
							_stopDuration -= Time.deltaTime;
							return;
						}

						_isTurn = true;
						_stopDuration = StopDuration;
					}

					_degree += Time.deltaTime * Speed;
				}

				if (_degree > _startDeg)
				{
					//위치 회전
					float radians = _degree * Mathf.PI / 180f;
					float x = (Radius + OffsetCircleX) * Mathf.Sin(radians);
					float y = (Radius + OffsetCircleY) * Mathf.Cos(radians);
					transform.position = centorPoint + new Vector3(x, y);
				}

				if (_degree > _endDeg)
				{
					_degree = _startDeg;
					Despawn();
				}
			}
		}

		public void SetCenterPoint(Transform centerPosition)
		{
			centorPoint = centerPosition.position;
		}
	}
}
