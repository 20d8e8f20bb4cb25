/*
 * An animation event plays Movement_Run once at this object's position for footsteps.
 */
using UnityEngine;

namespace ObmeRix
{
	public class CharacterSoundAniamtionEvent : BeldeRen.XBehaviour
	{
		// 발자국 소리 재생
		public void CallFootstepSoundAnimationEvent()
		{
			SingletonMonoBehaviour<ObmeRix.Audio.AudioManager>.Instance.PlaySFXOneShot(SoundNames.Movement_Run, base.position);
		}
	}
}
