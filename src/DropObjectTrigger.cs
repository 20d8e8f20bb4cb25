/*
 * Unity 2D trigger that connects a player character's overlap with a drop object's interaction.
 * Awake forces the layer, the target tag and the player mask, and makes the collider a trigger.
 * Enter and exit events pass the same tag-and-mask filter, then branch on TriggerType. Acquire
 * triggers try to operate the owner, or despawn it once it is already operated. Select triggers
 * only track IsSelected, which exit clears. Owner must be set before any Acquire entry or any
 * deselect, because both call into it.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class DropObjectTrigger : TSInteractionTrigger
    {
        /// <summary>
        /// Drop object this trigger drives; it is dereferenced without a null check on acquire and
        /// on deselect.
        /// </summary>
        public DropObject Owner = null;
        public Collider2D TriggerCollider = null;

        /// <summary>
        /// Both target fields are overwritten in Awake, so values set in the inspector do not
        /// survive to runtime.
        /// </summary>
        public GameTags TargetTag = GameTags.None;
        public LayerMask TargetLayerMask;

        /// <summary>
        /// Set by Select and cleared by Deselect; while true, further entries are ignored.
        /// </summary>
        public bool IsSelected { get; private set; }
        public bool IsEntered { get; private set; }


        protected void Awake()
        {
            Initialization();
        }

        private void Initialization()
        {
            Layer = TSLayers.Detectable; // TS Dynamic Character
            TargetTag = GameTags.Character;
            TargetLayerMask = TSLayers.Mask.Player;

            // Forcing isTrigger makes Unity send OnTriggerEnter2D/OnTriggerExit2D instead of
            // collision callbacks; a missing collider is tolerated silently.
            if (TriggerCollider != null)
            {
                TriggerCollider.isTrigger = true;
            }
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            // The collider must both carry the character tag and sit on a player layer; an enemy
            // character with the same tag fails the mask test.
            if (collision.CompareTag(TargetTag) && collision.IsInMask(TargetLayerMask))
            {
                OnEnter();
            }
        }

        private void OnTriggerExit2D(Collider2D collision)
        {
            if (collision.CompareTag(TargetTag) && collision.IsInMask(TargetLayerMask))
            {
                OnExit();
            }
        }

        private void OnEnter()
        {
            // IsEntered is recorded before the selection guard, so it tracks overlap even when the
            // rest of the entry is skipped.
            IsEntered = true;

            if (IsSelected)
            {
                return;
            }

            if (TriggerType == InteractionTriggerTypes.Acquire)
            {
                // When TryOperate fails but the owner was already operated, the object is
                // deselected and despawned instead of operated again.
                if (Owner.TryOperate())
                {
                    Owner.Operate();
                }
                else if (Owner.IsOperated)
                {
                    Deselect();
                    Owner.Despawn();
                }
            }
            else if (TriggerType == InteractionTriggerTypes.Select)
            {
                Select();
            }
        }

        private void OnExit()
        {
            // IsEntered is cleared unconditionally, even for Acquire triggers, which never reach
            // the deselect below.
            IsEntered = false;

            if (!IsSelected)
            {
                return; // already exited
            }

            // Acquire triggers do not deselect on exit; only Select triggers do.
            if (TriggerType == InteractionTriggerTypes.Select)
            {
                Deselect();
            }
        }

        private void Select()
        {
            Log.Info(LogTags.DropObject, this.GetHierarchyPath(), ", 드랍오브젝트 트리거를 선택해제 합니다. TriggerType:",
                TriggerType.ToString());

            IsSelected = true;
        }

        /// <summary>
        /// Clears the local flag first, then lets the owner update its own selection state; the
        /// Acquire path also calls this without a prior Select.
        /// </summary>
        private void Deselect()
        {
            IsSelected = false;
            Owner.Deselect();

            Log.Info(LogTags.DropObject, this.GetHierarchyPath(), ", 드랍오브젝트 트리거를 선택해제 합니다. TriggerType:",
                TriggerType.ToString());
        }

        /// <summary>
        /// Re-enabling the collider lets Unity report overlaps again, so a player already standing
        /// inside can cause a fresh enter event.
        /// </summary>
        public void ActivateCollider()
        {
            Log.Info(LogTags.DropObject, this.GetHierarchyPath(), ", 드랍오브젝트 트리거의 충돌체를 활성화합니다.");
            if (TriggerCollider != null)
            {
                TriggerCollider.enabled = true;
            }
        }

        public void DeactivateCollider()
        {
            Log.Info(LogTags.DropObject, this.GetHierarchyPath(), ", 드랍오브젝트 트리거의 충돌체를 비활성화합니다.");
            if (TriggerCollider != null)
            {
                TriggerCollider.enabled = false;
            }
        }
    }
}
