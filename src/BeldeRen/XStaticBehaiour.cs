/*
 * Keeps a static Instance pointing to the first awakened component of type T, and clears it when
 * that same component is released.
 */
using UnityEngine;

namespace BeldeRen
{
	public class XStaticBehaiour<T> : XBehaviour where T : XBehaviour 
	{
		public static T Instance;

		protected virtual void Awake()
		{
			if (Instance == null)
			{
				Instance = this as T;
			}
		}
        protected override void OnRelease()
        {
            base.OnRelease();

			if(Instance != null && Instance.Equals(this))
			{
				Instance = null;
			}
        }
    }
}
