/*
 * Drives a projectile's Animator through bool and float parameters and despawns the projectile
 * when certain states finish. Each Play method is gated by its Use flag and logs an error when the
 * parameter is missing, except PlayHitAnimation, which despawns at once when hit animation is off.
 * OnAnimatorStateExit receives state exits, resets the flag of the state that ended, and despawns
 * after Play, after Hit, and after Attack when UseDespawnOnExitAttack is set.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Projectiles
{
	public class TSProjectileAnimator : XBehaviour, IAnimatorStateMachine
	{
		//=====================================================================
		// 변수
		//=====================================================================
		public Projectile Owner;
		public Animator Animator;

		public bool UseMoveAnimation = false;
		public bool UseDamageAnimation = false;
		public bool UseHitAnimation = false;
		public bool UseAttackAnimation = false;
		[Tooltip("Attack 애니메이션 종료시 발사체를 비활성화합니다.")]
		public bool UseDespawnOnExitAttack = false;
		public bool UseAttackSpeed;
		public bool UseRandomIndex = false;
		public int RandomMaxCount = 0;


		public override void AutoGetComponents()
		{
			Owner = this.FindFirstParentComponent<Projectile>();
			Animator = GetComponent<Animator>();
		}

		public void SetRandomIndex()
		{
			// RandomMaxCount bounds the index written to the RandomIndex float. The log line
			// appears only when that parameter exists.
			var randomIndex = TSRandomEx.Range(0, RandomMaxCount);
			if (Animator.UpdateAnimatorFloatIfExists("RandomIndex", randomIndex, true))
			{
				Log.Progress(LogTags.Projectile, "발사체({0})에 무작위 인덱스({1}))를 적용합니다.", Owner.GetHierarchyName(),
									((float)randomIndex).GetValueString(0f));
			}
		}

		public void SetAttackSpeed(float attackSpeed)
		{
			if (Animator.UpdateAnimatorFloatIfExists("AttackSpeed", attackSpeed, true))
			{
				Log.Progress(LogTags.Projectile, "발사체({0})에 공격 속도({1}))를 적용합니다.", Owner.GetHierarchyName(),
									attackSpeed.GetPercentString(1f));
			}
		}

		public void PlayAnimation(string animationName)
		{
			// Plays a state by name directly, without checking any Use flag.
			Animator.Play(animationName);
		}

		public void PlayAttackAnimation()
		{
			if (!UseAttackAnimation)
			{
				return;
			}

			if (!Animator.UpdateAnimatorBoolIfExists("Attack", true, true))
			{
				Log.Error("발사체({0})의 공격(Attack) 애니메이터 bool 파라메터를 설정할 수 없습니다.", Owner.GetHierarchyName());
			}
		}

		public void PlayDamageAnimation()
		{
			if (!UseDamageAnimation)
			{
				return;
			}

			if (!Animator.UpdateAnimatorBoolIfExists("Damage", true, true))
			{
				Log.Error($"발사체({Owner.GetHierarchyName()})의 피격(Damage) 애니메이터 bool 파라메터를 설정할 수 없습니다.");
			}
		}

		public void PlayHitAnimation()
		{
			if (UseHitAnimation)
			{
				if (!Animator.UpdateAnimatorBoolIfExists("Hit", true, true))
				{
					Log.Error("발사체({0})의 충돌(Hit) 애니메이터 bool 파라메터를 설정할 수 없습니다.", Owner.GetHierarchyName());
				}
			}
			else
			{
				// Without a hit animation there is nothing to wait for, so a hit despawns the
				// projectile immediately.
				Owner.Despawn();
			}
		}

		public void PlayMoveAnimation()
		{
			if (!UseMoveAnimation)
			{
				return;
			}

			if (!Animator.UpdateAnimatorBoolIfExists("IsMove", true, true))
			{
				Log.Error($"발사체({Owner.GetHierarchyName()})의 이동(IsMove) 애니메이터 bool 파라메터를 설정할 수 없습니다.");
			}
		}

		public virtual void OnAnimatorStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
		}

		public virtual void OnAnimatorStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
		{
			// Leaving the Play state despawns regardless of any flag.
			if (stateInfo.IsName("Play"))
			{
				Owner.Despawn();
			}
			else if (stateInfo.IsName("Hit"))
			{
				// Hit is cleared before despawning, so the animator is not left holding a pending
				// hit flag.
				Animator.UpdateAnimatorBoolIfExists("Hit", false, true);
				Owner.Despawn();
			}
			else if (stateInfo.IsName("Damage"))
			{
				// Damage only resets its flag, and the projectile stays alive.
				Animator.UpdateAnimatorBoolIfExists("Damage", false, true);
			}
			else if (stateInfo.IsName("Attack"))
			{
				Animator.UpdateAnimatorBoolIfExists("Attack", false, true);

				if (UseDespawnOnExitAttack)
				{
					Owner.Despawn();
				}
			}
		}
	}
}
