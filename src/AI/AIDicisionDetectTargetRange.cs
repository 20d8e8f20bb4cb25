/*
 * Measures the x and y distances from this transform to the owner's existing target and tests them
 * against open intervals, optionally requiring the target's controller to be grounded. It never
 * chooses a target itself. The Ativate flags only decide which range lines the gizmo draws.
 */
using System;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	public class AIDicisionDetectTargetRange : AIDecisionDetectTarget
	{
		/// <summary>
		/// True라면 타겟이 땅에 있는지 여부를 검사합니다.
		/// </summary>
		[Tooltip("True라면 타겟이 땅에 있는지 여부를 검사합니다.")]
		public bool TargetGorunded;

		[Header("XRange")]
		public bool AtivateXRange;

		public float MinXRange;
		public float MaxXRange;

		[Header("YRange")]
		public bool AtivateYRange;

		public float MinYRange;
		public float MaxYRange;

		public override void AutoNaming()
		{
		}

		public override void Initialization()
		{
		}

		public override bool Decide(out int index)
		{
			return base.Decide(out index) && Detect();
		}

		protected bool Detect()
		{
			if (Owner.TargetCharacter != null)
			{
				float distanceXToTarget = MathF.Abs(Owner.TargetCharacter.position.x - transform.position.x);
				float distanceYToTarget = MathF.Abs(Owner.TargetCharacter.position.y - transform.position.y);

				if (TargetGorunded)
				{
					if (!Owner.TargetCharacter.Controller.State.IsGrounded)
					{
						return false;
					}
				}

				// When both maxima are positive, both axes must be in range. Otherwise either axis
				// alone can pass, and an axis whose maximum is zero or less never passes. For
				// example, with MaxXRange 5, MinXRange 1 and MaxYRange 0, an x distance of 3
				// passes whatever the y distance.
				if (MaxXRange > 0f && MaxYRange > 0f)
				{
					if (TryXRange(distanceXToTarget) &&
						TryYRange(distanceYToTarget))
					{
						return true;
					}
				}
				else
				{
					if (TryXRange(distanceXToTarget))
					{
						return true;
					}

					if (TryYRange(distanceYToTarget))
					{
						return true;
					}
				}
			}

			return false;
		}

		public bool TryXRange(float distance)
		{
			if (MaxXRange > 0f)
			{
				// Both bounds are exclusive: with MinXRange 1 and MaxXRange 5, distances of
				// exactly 1 or 5 fail.
				if (distance < MaxXRange &&
					distance > MinXRange)
				{
					return true;
				}
			}

			return false;
		}

		public bool TryYRange(float distance)
		{
			if (MaxYRange > 0f)
			{
				if (distance < MaxYRange &&
					distance > MinYRange)
				{
					return true;
				}
			}

			return false;
		}

		protected virtual void OnDrawGizmosSelected()
		{
			if (!UseShowGizmo)
			{
				return;
			}

			if (AtivateXRange)
			{
				TSGizmoEx.DrawGizmoLine(transform.position + new Vector3(MinXRange, 0f, 0f), Vector3.right * MaxXRange, TSColors.Dev);
				TSGizmoEx.DrawGizmoLine(transform.position + new Vector3(-MinXRange, 0f, 0f), Vector3.left * MaxXRange, TSColors.Dev);
			}

			if (AtivateYRange)
			{
				TSGizmoEx.DrawGizmoLine(transform.position + new Vector3(0f, MinYRange, 0f), Vector3.up * MaxYRange, TSColors.Dev);
				TSGizmoEx.DrawGizmoLine(transform.position + new Vector3(0f, -MinYRange, 0f), Vector3.down * MaxYRange, TSColors.Dev);
			}
		}
	}
}
