/*
 * An animation event shakes one of the TSCinemachineImpulseSource components gathered under
 * "#Camera" in Awake, chosen by index. A missing array or an index too large does nothing.
 */
using UnityEngine;

namespace ObmeRix
{
	public class CameraShakeAnimationEvent : MonoBehaviour
	{
		private TSCinemachineImpulseSource[] _sources;

		// 초기화
		private void Awake()
		{
			_sources = BeldeRen.TSComponentEx.FindComponentsInChildren<TSCinemachineImpulseSource>(this, "#Camera");
		}

		public void CallImpulseAnimationEvent(int index)
		{
			if (_sources != null && _sources.Length > index)
			{
				_sources[index].Shake();
			}
		}
	}
}
