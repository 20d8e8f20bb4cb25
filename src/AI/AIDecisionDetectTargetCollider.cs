/*
 * Trigger-driven detection: the detection collider is switched on only while the owning state is
 * active. A trigger event from a target-layer collider whose character belongs to the configured
 * camp is run through DetectTarget, and that collider is kept only when it produces a target.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.AI
{
	// TSCharacter 객체를 탐색하기 위해 감지 콜라이더를 사용하는 AIDecisionDetectTarget입니다.
	public class AIDecisionDetectTargetCollider : AIDecisionDetectTarget
	{
		/// <summary>
		/// 감지 콜라이더를 사용하여 타겟 캐릭터를 탐색합니다.
		/// </summary>
		public Collider2D DetectCollider;

		public override void AutoGetComponents()
		{
			DetectCollider = GetComponent<Collider2D>();
		}

		public override void AutoNaming()
		{
		}

		public override void OnEnterState()
		{
			if (DetectCollider != null)
			{
				DetectCollider.enabled = true;
			}
		}

		public override void OnExitState()
		{
			if (DetectCollider != null)
			{
				DetectCollider.enabled = false;
			}
		}

		public override bool Decide(out int index)
		{
			if (base.Decide(out index))
			{
				if (_detectionCollider != null)
				{
					// Decide keeps succeeding for as long as a collider from an earlier trigger
					// event stays stored.
					return true;
				}
			}
			return false;
		}

		private void OnTriggerEnter2D(Collider2D collider)
		{
			if (collider.IsInMask(TargetLayer))
			{
				TSCharacter component = collider.GetComponent<TSCharacter>();
				if (component != null &&
					DetectCharacterCamp == component.Camp)
				{
					_detectionCollider = collider;
					// A failed detection drops the collider, so Decide does not report a candidate
					// that was rejected.
					if (!DetectTarget())
					{
						_detectionCollider = null;
					}
				}
			}
		}

		private void OnTriggerExit2D(Collider2D collider)
		{
			// Exit events are ignored once OnExitState has disabled the detection collider.
			if (DetectCollider.enabled)
			{
				if (collider.IsInMask(TargetLayer))
				{
					TSCharacter component = collider.GetComponent<TSCharacter>();
					if (component != null &&
						DetectCharacterCamp == component.Camp)
					{
						_detectionCollider = collider;
						if (!DetectTarget())
						{
							_detectionCollider = null;
						}
					}
				}
			}
		}
	}
}
