/*
 * Animation events make the parent TSCharacter, found in Awake, face its target or play its turn
 * animation. Both branches of the turn check call the same PlayTurnAnimation.
 */
using UnityEngine;

namespace ObmeRix
{
	public class CharacterFaceAnimationEvent : MonoBehaviour
	{		
		/// <summary>
		/// 해당 캐릭터
		/// </summary>
		protected TSCharacter _ownerCharacter;

		// 초기화
		protected void Awake()
		{
			_ownerCharacter = BeldeRen.TSComponentEx.FindFirstParentComponent<TSCharacter>(this);
		}

		public void CallFaceTargetAnimationEvent()
		{
			_ownerCharacter.FaceToTarget();
		}

		public void CallTurnAnimationEvent()
		{
			if (_ownerCharacter.IsFacingRight)
			{
				// 캐릭터가 오른쪽보고잇음.(왼쪽으로 턴)
				_ownerCharacter.CharacterAnimator.PlayTurnAnimation();
			}
			else
			{
				// 캐릭터가 왼쪽보고잇음. (오른쪽으로 턴)
				_ownerCharacter.CharacterAnimator.PlayTurnAnimation();
			}
		}
	}
}
