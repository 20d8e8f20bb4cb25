/*
 * Animation events switch on a sprite trail chosen by index, keep it on for its Duration in
 * seconds, then switch it off. Each TrailData stores its running coroutine, so a trail is not
 * restarted while it is active. OnDisable switches trails off and resets that stored coroutine.
 */
using System.Collections;
using UnityEngine;

namespace ObmeRix
{
	[System.Serializable]
	public class TrailData
	{
		public JF_SpriteTrail.SpriteTrail Trail;
		public float Duration;
		/// <summary>
		/// Non-null only while ProcessTrail runs for this entry.
		/// </summary>
		public Coroutine Coroutine;
	}

	public class CharacterTrailAnimationEvent : MonoBehaviour
	{
		public TrailData[] TrailDatas;

		private TSCharacter _ownerCharacter;

		// 초기화
		private void Awake()
		{
			_ownerCharacter = BeldeRen.TSComponentEx.FindFirstParentComponent<TSCharacter>(this);
		}

		// Unity stops running coroutines on disable, so clear their runtime state here.
		private void OnDisable()
		{
			if (TrailDatas == null)
			{
				return;
			}

			foreach (TrailData trailData in TrailDatas)
			{
				if (trailData != null && trailData.Coroutine != null)
				{
					// The coroutine's final lines will not run, so the trail is switched off here.
					trailData.Trail.enabled = false;
					trailData.Coroutine = null;
				}
			}
		}

		/// <summary>
		/// 해당 인덱스에 해당하는 Trail을 킨다.
		/// </summary>
		/// <param name="index"></param>
		public void CallTrailAnimationEvent(int index)
		{
			if (_ownerCharacter == null || TrailDatas == null)
			{
				return;
			}

			// A trail that is already running is ignored, so repeated events do not extend its
			// time.
			if (TrailDatas.Length > index
				&& TrailDatas[index].Coroutine == null)
			{
				TrailDatas[index].Coroutine = StartCoroutine(ProcessTrail(TrailDatas[index]));
			}
		}

		private IEnumerator ProcessTrail(TrailData trailData)
		{
			trailData.Trail.enabled = true;
			yield return new WaitForSeconds(trailData.Duration);
			trailData.Trail.enabled = false;
			trailData.Coroutine = null;
		}
	}
}
