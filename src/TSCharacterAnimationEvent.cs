/*
 * Animation events act on the owning TSCharacter and its CharacterAnimator, which
 * AutoGetComponents takes from the first parent TSCharacter and from this object. They stop
 * attacking, jump by type name, kill the owner through Suicide, summon by character name, show the
 * renderer and flip the owner. OnValidate only logs this object's hierarchy path.
 */
using UnityEngine;

namespace ObmeRix
{
	/// <summary>
	/// 캐릭터 스프라이트 애니메이션에 Call하는 이벤트를 추가합니다.
	/// </summary>
	public class TSCharacterAnimationEvent : BeldeRen.XBehaviour
	{
		/// <summary>
		/// 이벤트 소유자
		/// </summary>
		public TSCharacter Owner;
		/// <summary>
		/// Null when this object has no CharacterAnimator; CallStopAttackingEvent checks for that.
		/// </summary>
		public CharacterAnimator Animator;

		// 초기화 시 컴포넌트를 가져옵니다.
		public override void AutoGetComponents()
		{
			Owner = BeldeRen.TSComponentEx.FindFirstParentComponent<TSCharacter>(this);
			Animator = GetComponent<CharacterAnimator>();
		}

		private void OnValidate()
		{
			BeldeRen.Log.Info("TS Character Animation Event를 사용하는 오브젝트입니다. {0}", BeldeRen.TSComponentEx.GetHierarchyPath(this));
		}

		/// <summary>
		/// 캐릭터를 공격 중지 시킵니다.
		/// </summary>
		public void CallStopAttackingEvent()
		{
			if (Animator != null)
			{
				Animator.StopAttacking();
			}
		}

		/// <summary>
		/// 캐릭터를 점프합니다.
		/// </summary>
		/// <param name="jumpTypeName"></param>
		public void CallJumpAninationEvent(string jumpTypeName)
		{
			// Owner is not null-checked here. A None type logs and returns even when a jump
			// ability exists, while a missing CharacterJump does nothing and logs nothing.
			var jump = Owner.FindAbility<CharacterJump>();
			var jumpType = BeldeRen.TSEnumEx.ConvertTo<ObmeRix.Data.JumpTypes>(jumpTypeName);
			if (jumpType == ObmeRix.Data.JumpTypes.None)
			{
				BeldeRen.Log.Error("CallJumpAninationEvent 점프 애니메이션 타입이 존재하지 않습니다.");
				return;
			}

			if (jump != null)
			{
				if (jumpType == ObmeRix.Data.JumpTypes.TargetPoint)
				{
					jump.PointJump();
				}
				else
				{
					jump.JumpStart(jumpType);
				}
			}
		}

		/// <summary>
		/// 캐릭터를 자살시킵니다.
		/// </summary>
		public void CallSuicideAnimationEvent()
		{
			if (Owner != null)
			{
				Owner.MyVital.Life.Suicide();
			}
		}

		public void CallSummomAnimationEvent(string characterNameString)
		{
			if (Owner != null)
			{
				Owner.Summon.Activate(characterNameString);
			}
		}

		public void CallShowRenererAnimaionEvent()
		{
			if (Owner != null)
			{
				Owner.CharacterRenderer.Show();
			}
		}

		public void CallFlipRendererAnimationEvent()
		{
			if (Owner != null)
			{
				Owner.Flip();
			}
		}
	}
}
