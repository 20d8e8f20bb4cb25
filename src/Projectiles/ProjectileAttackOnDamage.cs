/*
 * A serializable rule for an extra hit triggered by damage. TryActivate checks, in order, an
 * optional skill requirement, a random chance and an optional critical requirement. Validate
 * parses the string fields into their enums. Refresh writes non-None enums back as strings,
 * keeping the two forms in step.
 */
using System;
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
	[Serializable]
	public class ProjectileAttackOnDamage
	{
		//=====================================================================
		// 변수
		//=====================================================================
		[Range(0f, 1f)]
		public float Chance = 1f;
		// 조건이 없으면 모든 캐릭터의 피격 상황에서 발동한다.
		public SkillNames ConditionSkill;
		// 다음 변수로 정의 된 피해량으로 일정 확률에 따라 또 피해를 준다.
		public HitmarkNames AttackHitmarkOnDamage;

		public bool IsCritical;

		public string AttackHitmarkOnDamageString;
		public string ConditionSkillString;

		public void Validate()
		{
			TSEnumEx.ConvertTo(ref AttackHitmarkOnDamage, AttackHitmarkOnDamageString, false);
			TSEnumEx.ConvertTo(ref ConditionSkill, ConditionSkillString, false);
		}

		//=====================================================================
		// 기능
		//=====================================================================
		public void Refresh()
		{
			// None values leave the stored strings unchanged.
			if (AttackHitmarkOnDamage != HitmarkNames.None)
			{
				AttackHitmarkOnDamageString = AttackHitmarkOnDamage.ToString();
			}
			if (ConditionSkill != SkillNames.None)
			{
				ConditionSkillString = ConditionSkill.ToString();
			}
		}

		public bool TryActivate(DamageResult damageResult)
		{
			if (ConditionSkill != SkillNames.None)
			{
				// 특정 기술이 없으면 발동하지 않습니다.
				if (!damageResult.Attacker.Skill.ContainsKey(ConditionSkill))
				{
					return false;
				}
			}

			// 확률 체크
			if (TSRandomEx.GetFloatValue() >= Chance &&
				!Singleton<GameSetting>.Instance.Cheat.IgnorePassiveTriggerChance)
			{
				// A roll below Chance passes: with Chance 0.3, a roll of 0.25 passes and 0.45
				// fails. The IgnorePassiveTriggerChance cheat skips the roll.
				return false;
			}

			if (IsCritical)
			{
				// With IsCritical set, only critical damage triggers, unless the FixedCritical
				// cheat is on.
				if (!damageResult.IsCritical && !Singleton<GameSetting>.Instance.Cheat.FixedCritical)
				{
					return false;
				}
			}

			return true;
		}
	}
}
