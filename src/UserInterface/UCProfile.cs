/*
 * Shows one save-slot card in the profile selection popup. Initialize looks up the profile stored
 * at this card's Index and switches between two layouts. A filled slot gets stat rows, character
 * art, a clear-save button and, if it is the currently selected slot, the animated decide
 * highlight. An empty slot gets only the new-game label. Button presses carry nothing but Index up
 * to the owning UISelectProfilePopup, which later calls OnDecide or Initialize back on the card.
 */
using DG.Tweening;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ObmeRix.UserInterface
{
    public class UCProfile : XBehaviour
    {
        /// <summary>
        /// Slot number this card stands for. UISelectProfilePopup.AutoSetting assigns it from the
        /// card's order among the popup's children, and it is the value handed to the popup on
        /// every press.
        /// </summary>
        public int Index;
        public UISelectProfilePopup Popup;
        public GameObject ProfileParent;
        public UCProfileItem[] ProfileItems;
        public Image CharacterImage;
        public TSUIAnimationImage DecideImage;

        public TextMeshProUGUI NewGameText;

        public TSUIPointerEventButton DecideButton;
        public TSUIPointerEventButton ClearSaveButton;

        public override void AutoGetComponents()
        {
            Popup = this.FindFirstParentComponent<UISelectProfilePopup>();
            ProfileParent = this.FindGameObject("#Content");
            ProfileItems = GetComponentsInChildren<UCProfileItem>();
            CharacterImage = this.FindComponent<Image>("Background Image/Mask/Character Image");
            DecideImage = GetComponentInChildren<TSUIAnimationImage>();
            NewGameText = this.FindComponent<TextMeshProUGUI>("NewGame Text");
            // The decide button is taken from the card's own GameObject, so pressing the card
            // itself routes to Decide.
            DecideButton = GetComponent<TSUIPointerEventButton>();
            ClearSaveButton = this.FindComponent<TSUIPointerEventButton>("ClearSave Button");
        }

        private void Awake()
        {
            DecideButton?.RegisterClickEvent(Decide);
            ClearSaveButton?.RegisterClickEvent(ClearSave);
        }

        public void Initialize()
        {
            VProfile profileInfo = GameApp.Instance.data.FindProfile(Index);

            if (profileInfo != null)
            {
                RefreshItems(profileInfo);
                SetCharacterImage(profileInfo);
                NewGameText?.SetActive(false);

                ClearSaveButton?.SetActive(true);

                // Lights the card whose slot the saved data marks as selected, which matches the
                // popup's starting SelectedProfileIndex.
                if (GameApp.Instance.data.SelectedProfileIndex == profileInfo.SlotIndex)
                {
                    DecideImage?.SetActive(true);
                    DecideImage?.PlayOnlyOneCoroutine();
                }
                else
                {
                    DecideImage?.SetActive(false);
                }
            }
            else // Empty
            {
                // Empty slot: stats and art are hidden and the new-game label is shown. In the
                // filled branch, ProfileParent is switched back on by RefreshItems.
                ProfileParent?.SetActive(false);
                CharacterImage?.SetActive(false);
                NewGameText?.SetActive(true);

                ClearSaveButton?.SetActive(false);
                DecideImage?.SetActive(false);
            }
        }

        private void RefreshItems(VProfile profileInfo)
        {
            ProfileParent.SetActive(true);
            for (int i = 0; i < ProfileItems.Length; i++)
            {
                ProfileItems[i].Refresh(profileInfo);
            }
        }

        private void SetCharacterImage(VProfile profileInfo)
        {
            // A profile with no selected character hides the art, so a sprite set for an earlier
            // profile is not left showing.
            VCharacter selectedCharacter = profileInfo.GetSelectedCharacter();

            if (selectedCharacter != null)
            {
                Sprite spriteObject = ResourcesManager.LoadSprite(TSSpriteEx.GetSpriteName(selectedCharacter.Name));
                CharacterImage.SetSprite(spriteObject);
                CharacterImage.SetActive(true);
            }
            else
            {
                CharacterImage.SetActive(false);
            }
        }

        private void ClearSave()
        {
            Popup.ClearSave(Index);
        }

        private void Decide()
        {
            Popup.Decide(Index); 
        }

        /// <summary>
        /// The popup calls this on every card after a first press. Only the pressed card gets true
        /// and replays its highlight animation; every other card hides its highlight.
        /// </summary>
        public void OnDecide(bool isSelected)
        {
            if (DecideImage == null)
            {
                return;
            }

            if (isSelected)
            {
                DecideImage.SetActive(true);
                DecideImage.PlayOnlyOneCoroutine();
            }
            else
            {
                DecideImage.SetActive(false);
            }
        }
    }
}
