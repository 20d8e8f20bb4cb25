/*
 * Shows a small checkpoint icon that switches between an unlocked and a locked sprite, depending
 * on whether an awarded point total has reached RquiredLevel. The pool callbacks do nothing.
 */
using Lean.Pool;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UISkillLinePoint : XBehaviour, IPoolable
    {
        public XImage PointIcon;
        public int RquiredLevel;

        public override void AutoGetComponents()
        {
            PointIcon = GetComponentInChildren<XImage>();
        }

        public void Refresh(int awardedPoint)
        {
            string spriteName = "";
            // The comparison includes equality, e.g. RquiredLevel 3 with 3 points shows the
            // unlocked sprite.
            if (awardedPoint >= this.RquiredLevel)
            {
                spriteName = "ui_skill_tree_checkpoint_small_unlock";
            }
            else
            {
                spriteName = "ui_skill_tree_checkpoint_small_lock";
            }
            PointIcon.SetSprite(spriteName);
        }

        public void OnDespawn()
        {
        }

        public void OnSpawn()
        {
        }
    }
}
