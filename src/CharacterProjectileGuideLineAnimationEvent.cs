/*
 * An animation event shows the ProjectileGuideLine that Awake found on this object or its
 * children. The parent TSCharacter is also cached there.
 */
using UnityEngine;

namespace ObmeRix
{
	public class CharacterProjectileGuideLineAnimationEvent : MonoBehaviour
	{
		private TSCharacter _ownerCharacter;
		private ProjectileGuideLine _guideLine;

		// 초기화
		private void Awake()
		{
			// 실행한 캐릭터
			_ownerCharacter = BeldeRen.TSComponentEx.FindFirstParentComponent<TSCharacter>(this);
			// 점선 궤도
			_guideLine = GetComponentInChildren<ProjectileGuideLine>();
		}

		public void CallShowGuideLineAnimationEvent()
		{
			_guideLine.Show();
		}
	}
}
