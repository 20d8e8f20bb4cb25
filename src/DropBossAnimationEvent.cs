/*
 * Animation event receiver for a boss sprite. It forwards the drop event to the BossCore found
 * among its parents and moves its own sprite to a chosen sorting layer.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class DropBossAnimationEvent : XBehaviour
    {
        public BossCore BossCore;
        public SortingLayerNames TargetSortingLayer;

        public override void AutoGetComponents()
        {
            BossCore = GetComponentInParent<BossCore>();
        }

        public void CallDropAnimationEvent()
        {
            // No null check here, so BossCore must have been assigned.
            BossCore.DropItem();
        }

        public void CallChangeLayerAnimationEvent()
        {
            // Looked up on each call, on this object only and not its children.
            SpriteRenderer renderer = GetComponent<SpriteRenderer>();
            if (renderer != null)
            {
                renderer.SetSortingLayer(TargetSortingLayer);
            }
        }
    }
}
