/*
 * Detects a target inside a box in front of the owner, passing only when the base sub-decisions
 * pass and the box check finds one.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	public class TSAIDecisionDetectTargetRectangle : AIDecisionDetectTarget
	{
		public Vector2 Size = new Vector2(3f, 3f);
		public Vector3 DetectionOriginOffset = new Vector3(0f, 0f, 0f);

		public bool SetTargeting;

		public float MinDistance;

		protected Vector2 _facingDirection;
		protected bool _init;

		public override void AutoNaming()
		{
		}

		public override void Initialization()
		{
			_init = true;
		}

		public override bool Decide(out int index)
		{
			return base.Decide(out index) && Detect();
		}

		protected bool Detect()
		{
			// Fails early when a minimum distance is set and the current target is already closer,
			// e.g. MinDistance 2 with the target 1.5 away returns false.
			if (MinDistance > 0f && Owner.Target != null && Vector3.Distance(Owner.position, Owner.Target.position) < MinDistance)
			{
				return false;
			}

			_detectionCollider = null;
			_facingDirection = Owner.IsFacingRight ? Vector2.right : Vector2.left;
			// The x offset is mirrored by facing and halved, so an offset of 4 while facing left
			// puts the box centre 2 units left.
			_raycastOrigin.x = transform.position.x + (_facingDirection.x * DetectionOriginOffset.x * 0.5f);
			_raycastOrigin.y = transform.position.y + DetectionOriginOffset.y;
			_detectionCollider = Physics2D.OverlapBox(_raycastOrigin, Size, transform.rotation.eulerAngles.z, TargetLayer);

			if (DetectTarget())
			{
				if (SetTargeting)
				{
					DetectTargetCharacter(_detectedCharacter);
				}
				return true;
			}

			return false;
		}
	}
}
