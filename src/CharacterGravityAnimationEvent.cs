/*
 * Animation events switch gravity off or on for the nearest parent TSPhysicsController, found in
 * Awake. When there is no controller, each call logs an error with the hierarchy path and returns
 * without changing anything.
 */
using UnityEngine;

namespace ObmeRix
{
	public class CharacterGravityAnimationEvent : MonoBehaviour
	{
		private TSPhysicsController _controller;

		// 초기화
		protected void Awake()
		{
			// controller 확인
			_controller = BeldeRen.TSComponentEx.FindFirstParentComponent<TSPhysicsController>(this);
		}

		/// <summary>
		/// 중력을 비활성화합니다.
		/// </summary>
		public void CallDeactivateGravityAninationEvent()
		{
			if (_controller == null)
			{
				BeldeRen.Log.Error("Physics Controller를 찾을 수 없습니다. {0}", BeldeRen.TSComponentEx.GetHierarchyPath(this));
				return;
			}

			_controller.GravityActive(false);
		}

		/// <summary>
		/// 중력을 활성화합니다.
		/// </summary>
		public void CallActivateGravityAninationEvent()
		{
			if (_controller == null)
			{
				BeldeRen.Log.Error("Physics Controller를 찾을 수 없습니다. {0}", BeldeRen.TSComponentEx.GetHierarchyPath(this));
				return;
			}

			_controller.GravityActive(true);
		}
	}
}
