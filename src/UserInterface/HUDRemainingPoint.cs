/*
 * Shows an animated indicator on the HUD while the selected character has unspent skill points,
 * and opens the character skill popup when it is left-clicked in that state. RefreshIcon decides
 * visibility and the _isActivate flag. It runs on the skill reset, skill point use and level
 * change events, and from the player HUD on spawn. Pointer enter and exit swap between normal and
 * mouseover sprites whose names are built from _stateIconName.
 */
using ObmeRix.Data;

using TMPro;

using BeldeRen;

using UnityEngine;
using UnityEngine.EventSystems;

namespace ObmeRix.UserInterface
{
    public class HUDRemainingPoint : TSUIAnimationImage
    {
        public XImage RemainingPoinIcon;

        /// <summary>
        /// _stateIconName stays null until points are first found, so hover sprite swaps do nothing
        /// before then; it is not cleared when points drop to zero.
        /// </summary>
        string _stateIconName;
        bool _isActivate;

        // 자동 참조 --------------
        public override void AutoGetComponents()
        {
            RemainingPoinIcon = this.FindComponent<XImage>("Icon");
        }
        // ------------------------

        public VCharacter CharacterInfo => GameApp.GetSelectedCharacter();

        public override void OnPointerEnter()
        {
            base.OnPointerEnter();
            SetMouseoverImage();
        }

        public override void OnPointerExit()
        {
            base.OnPointerExit();
            SetNormalImage();
        }

        public override void OnPointerUpClickLeft()
        {
            // Restores the normal sprite before the active check, so the icon resets on release
            // even when no popup opens.
            base.OnPointerUpClickLeft();
            SetNormalImage();

            if (_isActivate)
            {
                XStaticBehaiour<UIManager>.Instance.PopupManager.OpenPopup(UIPopupNames.CharacterSkill, null);
            }
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_RESET, this.RefreshIcon);
            GlobalEvent.Register(GlobalEventType.GAME_DATA_PLAYER_USE_SKILL_REMAININGPOINT, this.RefreshIcon);
            GlobalEvent.Register(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, this.RefreshIcon);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_SKILL_LEVEL_RESET, this.RefreshIcon);
            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_PLAYER_USE_SKILL_REMAININGPOINT, this.RefreshIcon);
            GlobalEvent.Unregister(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED, this.RefreshIcon);
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Starts looping the inherited Sprites frames once; RefreshIcon later hides or shows
            // the animation object instead of stopping the loop.
            PlayAnimationLoop(Sprites);
        }

        public void RefreshIcon()
        {
            // With no selected character the method returns without touching visibility, leaving
            // the previous state shown.
            if (CharacterInfo != null)
            {
                RemainingPoinIcon.SetActive(true);
                AnimationImage.gameObject.SetActive(true);

                // A total of 2 sets the state to skills and activates the click; a total of 0
                // hides icon and animation and deactivates, though SetNormalImage still applies
                // the last state's sprite to the hidden icon.
                if (CharacterInfo.Skill.GetTotalRemainingPoint() > 0)
                {
                    SetStateString("skills");
                    _isActivate = true;
                }
                else
                {
                    RemainingPoinIcon.SetActive(false);
                    AnimationImage.gameObject.SetActive(false);
                    _isActivate = false;
                }

                SetNormalImage();
            }
        }

        void SetStateString(string name)
        {
            _stateIconName = name;
        }

        void SetNormalImage()
        {
            if (!string.IsNullOrEmpty(_stateIconName))
            {
                // The name is the fixed prefix plus the state, so state skills gives
                // ui_bottom_newpoint_skills; the mouseover variant below adds _mouseover.
                var spriteName = string.Format("ui_bottom_newpoint_{0}", _stateIconName);
                RemainingPoinIcon.SetSprite(spriteName);
            }
        }

        void SetMouseoverImage()
        {
            if (!string.IsNullOrEmpty(_stateIconName))
            {
                var spriteName = string.Format("ui_bottom_newpoint_{0}_mouseover", _stateIconName);
                RemainingPoinIcon.SetSprite(spriteName);
            }
        }
    }
}
