/*
 * Collects a sprite, a Vital and a drop spawner from its children and deactivates the Vital at
 * start. OnBreak hides the sprite's GameObject and starts the drop, skipping whichever part is
 * missing.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class BreakableObject : XBehaviour
    {
        public SpriteRenderer Renderer;
        public Vital MyVital;

        public TSDropObjectSpawner DropObjectSpawner;

        public override void AutoGetComponents()
        {
            Renderer = GetComponentInChildren<SpriteRenderer>();
            MyVital = GetComponentInChildren<Vital>();
            DropObjectSpawner = GetComponentInChildren<TSDropObjectSpawner>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            if (MyVital != null)
            {
                MyVital.SetActive(false);
            }
        }

        private void OnBreak()
        {
            if (Renderer != null)
            {
                // Deactivating the renderer's GameObject, not just the renderer, also hides
                // anything parented under that object.
                Renderer.gameObject.SetActive(false);
            }

            if (DropObjectSpawner != null)
            {
                DropObjectSpawner.StartDrop();
            }
        }
    }
}
