/*
 * One pooled entry in the skill-register popup: it shows a skill icon and, when clicked, assigns
 * that skill to the action the popup was opened for. Setup records the skill, action and a
 * zero-based Index, but only when a character is selected. Pointer enter and exit show and hide
 * the popup's shared detail panel and a selection frame. A left click calls SwapAssign on the
 * character's skill data, refreshes the key-binding popup when it is the first window, and
 * despawns the register popup. With a joystick, a right click acts as a left click.
 */
using UnityEngine;
using UnityEngine.UI;

using Lean.Pool;

using BeldeRen;

using ObmeRix.Data;
using ObmeRix.Resource;

namespace ObmeRix.UserInterface
{
    public class UCSkillRegisterSlot : TSUIPointerEvent, IPoolable
    {
        public int Index;
        public Image SkillIcon;

        public UISkillRegisterPopup SkillRegisterPopup;

        private SkillNames _skillName;

        private ActionNames _currentActionName;

        private Vector3 _currentBySkillLengthPos;

        private VCharacter _characterInfo;

        public override void AutoGetComponents()
        {
            SkillIcon = this.FindComponent<Image>("#Rect/SkillIcon");
            Selectable = GetComponentInChildren<UISelectable>();
            Clickable = GetComponentInChildren<UIClickable>();
            SkillRegisterPopup = this.FindFirstParentComponent<UISkillRegisterPopup>();
        }

        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
        }

        public void Despawn()
        {
            DespawnDetails();
            ResourcesManager.Despawn(gameObject);
        }

        public void Setup(SkillNames skillName, ActionNames actionName, Vector3 hudCommendSlotPos, int slotIndex)
        {
            _characterInfo = GameApp.GetSelectedCharacter();

            if (_characterInfo != null)
            {
                _skillName = skillName;
                _currentActionName = actionName;
                SetSkillIcon(skillName);

                // slotIndex is one-based here: slot 1 becomes Index 0, which the detail-position
                // row calculation uses.
                Index = slotIndex - 1;
            }
        }

        private void SetSkillIcon(SkillNames skillName)
        {
            if (SkillIcon != null)
            {
                Sprite sprite = ResourcesManager.LoadSprite(TSSpriteEx.GetSpriteName(skillName));
                // A skill with no sprite of its own falls back to the generic active-skill sprite
                // rather than showing an empty icon.
                if (sprite == null)
                {
                    sprite = ResourcesManager.LoadSprite(TSSpriteEx.GetSpriteName(SkillUseTypes.Active));
                }
                SkillIcon.SetSprite(sprite);
            }
        }

        #region Mouse
        public override void OnPointerEnter()
        {
            base.OnPointerEnter();
            SpawnDetails();
            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, transform);
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();
            DespawnDetails();
            DespawnSelectSlotFrame();
        }

        public override void OnPointerUpClickLeft()
        {
            base.OnPointerUpClickLeft();

            // The swap happens before the key-binding popup is refreshed, so that refresh reads
            // the new assignment. The register popup is closed last.
            _characterInfo.Skill.SwapAssign(_skillName, _currentActionName);

            DespawnDetails();

            RefreshKeyBinding();
            SkillRegisterPopup.Despawn();
        }

        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();
            if (TSInputManager.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                OnPointerUpClickLeft();
                return;
            }
        }
        #endregion

        private void RefreshKeyBinding()
        {
            if (XStaticBehaiour<UIManager>.Instance.PopupManager.WindowFirstName == UIPopupNames.SkillTreeKeyBinding)
            {
                UISkillTreeKeyBindingPopup skillTreeKeyBindingPopup = XStaticBehaiour<UIManager>.Instance.PopupManager.WindowFirstPopup as UISkillTreeKeyBindingPopup;
                if (skillTreeKeyBindingPopup != null)
                {
                    skillTreeKeyBindingPopup.Refresh(_currentActionName);
                }
            }
        }

        public void SpawnDetails()
        {
            // A skill value of 0, which is what the field holds until Setup assigns one, shows no
            // details. Any earlier panel is closed before a new one is placed.
            if (_skillName != 0)
            {
                DespawnDetails();
                _currentBySkillLengthPos = GetSpawnPositionByCurrentSlotPos();
                Vector3 spawnPos = _currentBySkillLengthPos;
                SkillRegisterPopup.SpawnDetails(_skillName, spawnPos);
            }
        }

        private void DespawnDetails()
        {
            SkillRegisterPopup.DespawnDetails();
        }

        private Vector3 GetSpawnPositionByCurrentSlotPos()
        {
            // The details rise by 64 units per row, where the row count is TSMathEx.Quotient of
            // Index by 3. For example, a quotient of 2 places them at y = 128.
            int lineHeight = 64;
            int lineCount = TSMathEx.Quotient(Index, 3.0f);
            return new Vector3(0, lineHeight * lineCount, 0);
        }
    }
}
