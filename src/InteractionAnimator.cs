/*
 * Ties an animator to the parent InteractionObject found in AutoGetComponents, and despawns that
 * object when the animator exits the state named "Operate"; entering a state does nothing.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
	public class InteractionAnimator : XBehaviour, IAnimatorStateMachine
    {
		public InteractionObject interactionObject;

		public override void AutoGetComponents()
		{
			// This stays null when no parent has one, and then exiting "Operate" does nothing.
			this.interactionObject = TSComponentEx.FindFirstParentComponent<InteractionObject>(this);
		}


		#region 애니메이션 이벤트

		public void OnAnimatorStateEnter(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

		public void OnAnimatorStateExit(UnityEngine.Animator animator, UnityEngine.AnimatorStateInfo stateInfo, int layerIndex)
		{
			if (stateInfo.IsName("Operate"))
			{
				this.OnAnimatorOperateStateExit();
			}
		}

		private void OnAnimatorOperateStateExit()
		{
			// 게임오브젝트를 비활성화 시켜 오브젝트 풀에 등록
			if (this.interactionObject != null)
			{
				this.interactionObject.Despawn();
			}
		}
		#endregion
	}
}
