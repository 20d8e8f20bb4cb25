/*
 * Shows the row of key binding slots and connects them to the popup's selection controller.
 * AutoSetting numbers the pointer events and links each one to its left and right neighbours.
 * Refresh finds the slot bound to an action, fills every slot from the selected character's
 * skills, and starts selection on that slot. Closing resets that remembered index and clears the
 * controller.
 */
using ObmeRix.Data;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.UserInterface
{
    public class UISkillTreeKeyBindingPopup : UIPopup
    {
        public XTextPro DescriptionText;
        public XImage Background;
        public UICharacterSkillKeyBindingSlot[] Slots;
        public Vector3 RegisterOffset;
        public Vector3 DetailsOffset;

        private int _registerIndex;

        public override void AutoGetComponents()
        {
            Background = TSComponentEx.FindComponent<XImage>(this, "Background");
            DescriptionText = TSComponentEx.FindComponent<XTextPro>(this, "Description Text");
            Slots = GetComponentsInChildren<UICharacterSkillKeyBindingSlot>();
        }

        public override void AutoSetting()
        {
            // Select indices start at 400, e.g. three events get 400, 401 and 402; the first has
            // no left link, the last has no right link, and every frame is 96 by 96.
            int id = 400;
            for (int i = 0; i < PointerEvents.Length; i++)
            {
                PointerEvents[i].SelectIndex = id + i;

                if (i != PointerEvents.Length - 1)
                {
                    PointerEvents[i].SelectRightIndex = PointerEvents[i].SelectIndex + 1;
                }

                if (i != 0)
                {
                    PointerEvents[i].SelectLeftIndex = PointerEvents[i].SelectIndex - 1;
                }

                PointerEvents[i].SelectFrameSizeDelta = new Vector2(96.0f, 96.0f);
            }
        }

        public void Refresh(ActionNames actionName)
        {
            for (int i = 0; i < Slots.Length; i++)
            {
                // Slots are not unique per action here, so the last matching slot wins.
                if (Slots[i].ActionName == actionName)
                {
                    _registerIndex = Slots[i].SelectIndex;
                }
            }

            Show();

            // An index of 0 means no slot matched, since the numbering starts at 400, and
            // selection is then not opened.
            if (_registerIndex != 0)
            {
                RefreshSelectController(_registerIndex);
            }
        }

        public void Show()
        {
            DescriptionText.SetActive(true);
            Background.SetActive(true);

            VCharacter character = GameApp.GetSelectedCharacter();
            // Without a selected character, the slots keep their previous contents and offsets.
            if (character != null)
            {
                for (int i = 0; i < Slots.Length; i++)
                {
                    Slots[i].SetActive(true);

                    VSkill skill = character.Skill.Find(Slots[i].ActionName);
                    if (skill != null)
                    {
                        // A slot with no skill for its action is set up with None.
                        Slots[i].Setup(skill.Name);
                    }
                    else
                    {
                        Slots[i].Setup(SkillNames.None);
                    }
                    Slots[i].SetupPosition(RegisterOffset, DetailsOffset);
                }
            }
        }

        public void RefreshSelectController(int startIndex)
        {
            UIManager.Instance.PopupManager.SelectController.Open(startIndex, PointerEvents);
        }

        public override void OnClose(bool result)
        {
            // Reset so a later Refresh with no matching slot does not reopen selection at a stale
            // index.
            _registerIndex = 0;
            UIManager.Instance.PopupManager.SelectController.Clear();

            base.OnClose(result);
        }

        public void Hide()
        {
            // Hide disables the visuals without closing the popup, so the selection controller is
            // left as is.
            DescriptionText.SetActive(false);
            Background.SetActive(false);

            for (int i = 0; i < Slots.Length; i++)
            {
                Slots[i].SetActive(false);
            }
        }
    }
}
