/*
 * Lets a transition fire only when the base decision passes and the owner's elemental skill
 * exists, has the Active use type and accepts TryActivate(true).
 */
using UnityEngine;

namespace ObmeRix.AI
{
	/// <summary>
	/// 속성 공격 기술을 사용할 수 있는지 검사합니다.
	/// </summary>
	public class AIDecisionCastSkill : AIDecision
	{
		public string Tip = "속성 공격 기술을 사용할 수 있는지 검사합니다.";

		private SkillEntity _elemetalSkill;

		public SkillEntity ElemetalSkill
		{
			get
			{
				if (_elemetalSkill is null)
				{
					_elemetalSkill = Owner.Skill.GetElemetalSkill();
				}
				return _elemetalSkill;
			}
		}

		public override void AutoNaming()
		{
		}

		protected override void OnEnabled()
		{
			base.OnEnabled();
			// Clearing the cache makes the ElemetalSkill getter fetch the skill from the owner
			// again on its first read after the component is re-enabled.
			_elemetalSkill = null;
		}

		public override bool Decide(out int index)
		{
			return base.Decide(out index) && EvaluateCooldownTime();
		}

		protected bool EvaluateCooldownTime()
		{
			if (ElemetalSkill == null)
			{
				return false;
			}

			if (ElemetalSkill.Use != SkillUseTypes.Active)
			{
				return false;
			}

			if (ElemetalSkill.TryActivate(true))
			{
				return true;
			}

			return false;
		}
	}
}
