/*
 * Binds one action key to a skill in the skill-tree binding popup, showing that skill's icon and
 * handling pointer input over the slot. Setup looks up the skill data by name and draws the icon,
 * and SetupPosition stores the offsets later used to place the spawned panels. Hovering opens a
 * details panel and a selection frame, and leaving closes both. A left click, or a right click on
 * a joystick, opens the register popup and closes the details panel. Each slot keeps at most one
 * details panel of its own.
 */
using Lean.Pool;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UICharacterSkillKeyBindingSlot : TSUIPointerEvent
    {
        public Vector3 RegisterOffset { get; set; }
        public Vector3 DetailsOffset { get; set; }

        public ActionNames ActionName;
        public XImage SkillIcon;
        public UIShortcut Shortcut;

        private Data.SkillData _skillData;
        private UISkillDetails _details;

        /// <summary>
        /// Serialized text form of the action; OnValidate turns it into ActionName, so this string
        /// is the value to edit and the enum follows it.
        /// </summary>
        public string ActionNameString;

        public override void AutoGetComponents()
        {
            SkillIcon = TSComponentEx.FindComponent<XImage>(this, "Skill Icon");
            Shortcut = GetComponentInChildren<UIShortcut>();
            // The shortcut child is given this slot's action in both forms so it can show the key
            // for the same action.
            Shortcut.ActionName = ActionName;
            Shortcut.ActionNameString = ActionNameString;
        }

        private void OnValidate()
        {
            // Runs in the editor whenever the component is validated, keeping ActionName in step
            // with ActionNameString.
            TSEnumEx.ConvertTo(ref ActionName, ActionNameString, false);
        }

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();

            SpawnDetails();
            SpawnSelectSlotFrame(UISelectFrameTypes.Normal, transform);
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();

            DespawnDetials();
            DespawnSelectSlotFrame();
        }

        public override void OnPointerUpClickLeft()
        {
            base.OnPointerUpClickLeft();
            SpawnRegisterPopup();
        }

        public override void OnPointerClickRight()
        {
            base.OnPointerClickRight();

            // A left click already opens the popup, so a right click adds that only for joystick
            // input.
            if (Singleton<TSInputManager>.Instance.CurrentControllerType == Rewired.ControllerType.Joystick)
            {
                SpawnRegisterPopup();
            }
        }

        public void Setup(SkillNames skillName)
        {
            // A clone is fetched, and data that fails IsValid is dropped, so _skillData stays null
            // and SetSkillIcon hides the icon.
            Data.SkillData skillData = JsonDataManager.FindSkillDataClone(skillName);
            if (skillData.IsValid())
            {
                _skillData = skillData;
            }
            else
            {
                _skillData = null;
            }
            SetSkillIcon();
        }

        public void SetupPosition(Vector3 registerOffset, Vector3 detailsOffset)
        {
            RegisterOffset = registerOffset;
            DetailsOffset = detailsOffset;
        }

        private void SetSkillIcon()
        {
            if (_skillData != null)
            {
                SkillIcon.SetActive(true);
                // The sprite is loaded by a name taken from the skill; when nothing loads, the
                // icon stays active with its previous sprite.
                Sprite sprite = ResourcesManager.LoadSprite(_skillData.Name.GetSpriteName());
                if (sprite != null)
                {
                    SkillIcon.SetSprite(sprite);
                    SkillIcon.SetNativeSize();
                }
            }
            else
            {
                SkillIcon.SetActive(false);
            }
        }

        public void SpawnDetails()
        {
            if (_skillData == null)
            {
                return;
            }

            if (_skillData.Name != SkillNames.None)
            {
                // Closes any panel this slot already has before spawning, so repeated hovers never
                // stack panels.
                DespawnDetials();

                if (_details == null)
                {
                    UIDetails details = UIManager.Instance.DetailsManager.SpawnDetails(UIDetailsNames.CharacterSkill);
                    if (details != null)
                    {
                        _details = details as UISkillDetails;
                        // The panel is placed relative to the slot, e.g. slot at (100, 0, 0) with
                        // DetailsOffset (50, -20, 0) puts it at (150, -20, 0).
                        _details.anchoredPosition3D = this.rectTransform.anchoredPosition3D + DetailsOffset;
                        _details.Setup(_skillData.Name);
                    }
                }
            }
        }

        private void DespawnDetials()
        {
            if (_details != null)
            {
                _details.CloseWithFailure();
                _details = null;
            }
        }

        public void SpawnRegisterPopup()
        {
            // 스킬 등록 팝업창을 띄운다.
            if (UIManager.Instance.PopupManager.MiniPopup != null)
            {
                // Only one mini popup can be open, so any existing one is closed before the
                // register popup is spawned.
                UIManager.Instance.PopupManager.DespawnMiniPopup();
            }

            UISkillRegisterPopup popup = UIManager.Instance.PopupManager.SpawnMiniPopup<UISkillRegisterPopup>(UIPopupNames.SkillRegister);

            if (popup != null)
            {
                popup.anchoredPosition3D = this.rectTransform.anchoredPosition3D + RegisterOffset;
                // The popup receives the action and this slot's select index so it knows which
                // binding to change and where the selection belongs; the details panel is closed
                // so the two do not overlap.
                popup.Setup(ActionName, this.SelectIndex);
                DespawnDetials();
            }
        }
    }
}
