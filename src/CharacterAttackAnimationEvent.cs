using Sirenix.Utilities;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class CharacterAttackAnimationEvent : MonoBehaviour
	{
		/// <summary>
		/// 캐릭터의 애니메이터
		/// </summary>
		protected CharacterAnimator _characterAnimator;
		/// <summary>
		/// 해당 캐릭터
		/// </summary>
		protected TSCharacter _ownerCharacter;

		// 초기화
		protected void Awake()
		{
			// The animator must be on this GameObject; the owner may be on any parent.
			_characterAnimator = GetComponent<CharacterAnimator>();
			_ownerCharacter = BeldeRen.TSComponentEx.FindFirstParentComponent<TSCharacter>(this);
		}

		/// <summary>
		/// 첫번째 HitmarkName 공격을 실행합니다.
		/// </summary>
		public void CallFirstAttackAnimationEvent()
		{
			_ownerCharacter.Attack.Activate();
		}

		/// <summary>
		/// 해당 공격 히트마크를 실행합니다.
		/// </summary>
		/// <param name="hitmarkNameString"></param>
		public void CallAttackAnimationEvent(string hitmarkNameString)
		{
			_ownerCharacter.Attack.Activate(hitmarkNameString);
		}

		public void CallRandomAttackAnimationEvent(string hitmarkNamesString)
		{
			// Null, empty or whitespace-only input activates nothing.
			if (hitmarkNamesString.IsNullOrWhitespace())
			{
				return;
			}

			// Spaces are removed, so "A, B" and "A,B" both split into "A" and "B".
			hitmarkNamesString = hitmarkNamesString.Replace(" ", "");
			string[] hitmarkNames = hitmarkNamesString.Split(",");
			if (hitmarkNames.IsValidArray())
			{
				string hitmarkName;
				// With one name no random draw is made; otherwise each listed name is a candidate.
				if (hitmarkNames.Length == 1)
				{
					hitmarkName = hitmarkNames[0];
				}
				else
				{
					int randomIndex = BeldeRen.TSRandomEx.Range(0, hitmarkNames.Length);
					hitmarkName = hitmarkNames[randomIndex];
				}

				_ownerCharacter.Attack.Activate(hitmarkName);
			}
		}

		/// <summary>
		/// 해당 공격 히트마크를 중지합니다.
		/// </summary>
		/// <param name="hitmarkNameString"></param>
		public void CallStopAttackAnimationEvent(string hitmarkNameString)
		{
			_ownerCharacter.Attack.Deactivate(hitmarkNameString);
		}

		// 공격시 타겟쫓아가는 기능 활성화/비활성화
		//==============================================================================
		/// <summary>
		/// 해당 공격에 FollowTarget을 활성화합니다.
		/// </summary>
		/// <param name="actionName"></param>
		public void CallFollowTargetAnimationEvent(string actionName)
		{
			// Both follow-target toggles do nothing without a target, so a flag set earlier stays
			// set if the target is gone when the stop event fires.
			if (_ownerCharacter.Target != null)
			{
				var action = _ownerCharacter.Brain.FindAction<ObmeRix.AI.AIActionAttack>(actionName);
				if (action != null)
				{
					action.UseFollowTarget = true;
				}
			}
		}

		/// <summary>
		/// 해당 공격에 FollowTarget을 비활성화합니다.
		/// </summary>
		/// <param name="actionName"></param>
		public void CallStopFollowTargetAnimationEvent(string actionName)
		{
			if (_ownerCharacter.Target != null)
			{
				var action = _ownerCharacter.Brain.FindAction<ObmeRix.AI.AIActionAttack>(actionName);
				if (action != null)
				{
					action.UseFollowTarget = false;
				}
			}
		}
		// 공격중에 피해받은 애니메이션 사용 방지
		//==============================================================================
		/// <summary>
		/// 공격중 피해받은 애니메이션 재생 불가능하게 합니다.
		/// </summary>
		public void CallBlockDamageAnimationWhileAttack()
		{
			// Unlike the cast variant, this also refreshes the animator's cooldown.
			_characterAnimator.SetBlockDamageAnimationWhileAttack(true);
			_characterAnimator.CallRefreshCooldwonEvent();
		}

		/// <summary>
		/// 캐스팅준비중 피해받은 애니메이션 재생 불가능하게 합니다.
		/// </summary>
		public void CallBlockDamageAnimationWhileCast()
		{
			_characterAnimator.SetBlockDamageAnimationWhileCast(true);
		}
	}
}
