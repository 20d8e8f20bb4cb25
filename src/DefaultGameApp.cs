/*
 * A minimal XGameApp whose start hooks do nothing. Create builds a new GameObject named
 * "@DefaultGameApp" and returns the attached component, so each call makes another instance.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class DefaultGameApp : XGameApp
    {
        public static DefaultGameApp Create()
        {
            GameObject gameObject = new GameObject("@DefaultGameApp");
            return gameObject.AddComponent<DefaultGameApp>();
        }

        protected override void OnApplicationStart()
        {
        }

        protected override void OnApplicationStarted()
        {
        }
    }
}
