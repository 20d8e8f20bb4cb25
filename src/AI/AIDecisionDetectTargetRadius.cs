using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	// 일정 거리 내에 있는 TSCharacter 객체를 탐색하는 AIDecisionDetectTarget입니다.
	public class AIDecisionDetectTargetRadius : AIDecisionDetectTarget
	{
		public bool SetTargeting;

		// 캐릭터 감지 범위를 결정하는 값.
		public float Radius = 3f;
		// 감지 중심을 조절하는 오프셋 벡터.
		public Vector3 DetectionOriginOffset = new Vector3(0f, 0f, 0f);
		// 인식 거리의 최소 값
		public float MinRadius;

		// 시작 시 반지름에 적용되는 난수 오프셋. -1.0f와 0.0f 사이의 값
		[Range(-1f, 0f)]
		public float RandomRadiusOffset;

		private Vector3 FacingDirection { get; set; }

		public override void AutoNaming()
		{
		}

		protected override void OnStart()
		{
			base.OnStart();
			// RandomRadiusOffset lies in [-1, 0], so the subtracted value is never positive and
			// Radius can only grow. With Radius 3 and offset -1, Radius ends between 3 and 4.
			Radius -= TSRandomEx.Range(RandomRadiusOffset, 0f);
		}

		public override bool Decide(out int index)
		{
			return base.Decide(out index) && Detect();
		}

		protected bool Detect()
		{
			// The X offset is halved and mirrored by facing. The Y offset is used as is. With
			// offset.x 2 while facing left, the origin sits 1 unit to the left.
			FacingDirection = Owner.IsFacingRight ? Vector2.right : Vector2.left;

			// 캐릭터 앞 확인 지점 설정.
			_raycastOrigin.x = position.x + FacingDirection.x * DetectionOriginOffset.x * 0.5f;
			_raycastOrigin.y = position.y + DetectionOriginOffset.y;

			// 캐릭터 검색.
			_detectedCharacter = DetectCharacterWithinRadius(Radius);

			// 반경 내에 캐릭터가 있으면 true를 반환.
			if (_detectedCharacter != null)
			{
				// A MinRadius of zero disables the inner limit. Targets closer than MinRadius fail
				// even though they are inside Radius.
				if (MinRadius > 0f)
				{
					if (_distanceToTarget < MinRadius)
					{
						return false;
					}
				}

				if (SetTargeting)
				{
					// 찾은 캐릭터를 타겟으로 설정.
					DetectTargetCharacter(_detectedCharacter);
				}
				else
				{
					// Without SetTargeting, a hit reports true but leaves the owner's target
					// unchanged.
					_detectionCollider = null;
				}
				return true;
			}
			return false;
		}
	}
}
