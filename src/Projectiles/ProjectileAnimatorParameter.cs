/*
 * On each enable, sets float parameters on a projectile's Animator according to which skills the
 * projectile's owner currently has. Each AnimatorSkillParameters entry pairs a skill with a
 * parameter name and value. Entries are applied in array order, so when two matching entries share
 * a name the later one wins.
 */
using System;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
	[Serializable]
	public class AnimatorSkillParameters
	{
		public string ParameterName;
		public float ParameterValue;
		public SkillNames SkillName;
	}

	public class ProjectileAnimatorParameter : XBehaviour
	{
		//=====================================================================
		// 변수
		//=====================================================================
		public Projectile OwnerProjectile;
		public Animator Animator;
		public AnimatorSkillParameters[] Parameters;
		public string Info = "기술을 가지고 있다면 다음 파라메터 값으로 설정합니다.";


		public override void AutoGetComponents()
		{
			// The projectile is searched among parents, while the Animator must be on this same
			// object.
			OwnerProjectile = this.FindFirstParentComponent<Projectile>();
			Animator = GetComponent<Animator>();
		}

		//=====================================================================
		// 오버라이딩 함수
		//=====================================================================
		protected override void OnEnabled()
		{
			base.OnEnabled();

			// Without a projectile or an owner, no parameter is set.
			if (OwnerProjectile != null)
			{
				if (OwnerProjectile.Owner != null)
				{
					for (int i = 0; i < Parameters.Length; i++)
					{
						Skill skill = OwnerProjectile.Owner.Skill.Find(Parameters[i].SkillName);
						if (skill != null)
						{
							Animator.UpdateAnimatorFloatIfExists(Parameters[i].ParameterName, Parameters[i].ParameterValue, true);
						}
					}
				}
			}
		}
	}
}
