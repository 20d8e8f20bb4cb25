/*
 * Animation events pass a blink name string to the Blink component of the parent TSCharacter,
 * found once in Awake, either to blink or to blink and disappear.
 */
using UnityEngine;

namespace ObmeRix
{
	public class CharacterBlinkAnimationEvent : MonoBehaviour
	{
		private TSCharacter _ownerCharacter;

		// 초기화
		private void Awake()
		{
			_ownerCharacter = BeldeRen.TSComponentEx.FindFirstParentComponent<TSCharacter>(this);
		}

		public void CallBlinkAnimationEvent(string blinkNameString)
		{
			_ownerCharacter.Blink.Blink(blinkNameString);
		}

		public void CallBlinkDisappearAnimationEvent(string blinkNameString)
		{
			_ownerCharacter.Blink.BlinkDisapper(blinkNameString);
		}
	}
}
