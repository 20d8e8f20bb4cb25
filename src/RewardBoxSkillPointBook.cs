/*
 * A skill point book offered as a reward box item. Setup stores the slot index and item name and
 * sets the sprite, and selection shows a default reward details panel for the item. Taking it
 * grants one Item-type skill point to the selected character and then opens the character skill
 * popup.
 */
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class RewardBoxSkillPointBook : RewardBoxItem
    {
        public ItemNames ItemName { get; set; }

        private UIIngameRewardDefaultDetails _details;

        public override void Select()
        {
            base.Select();
            SpawnDetails();
        }

        public override void Deselect()
        {
            base.Deselect();
            DespawnDetails();
        }

        public void Setup(int index, ItemNames itemName)
        {
            Index = index;
            ItemName = itemName;

            SetIcon();
        }

        private void SetIcon()
        {
            Renderer.TrySetSprite(TSSpriteEx.GetSpriteName(ItemName));
        }

        public override void TakeItem()
        {
            var character = GameApp.GetSelectedCharacter();
            if (character != null)
            {
                // With no selected character no point is granted, yet the popup below still opens.
                character.Skill.AddRemainingPoint(UISkillPointTypes.Item, 1);
            }

            // The popup opens 0.3 after taking, through CoroutineNextTimer, not in the same frame.
            CoroutineNextTimer(0.3f, () =>
            {
                XStaticBehaiour<UIManager>.Instance.PopupManager.
                OpenPopup(UIPopupNames.CharacterSkill, null);
            });
        }

        private void SpawnDetails()
        {
            _details = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnIngameDetails(
                UIDetailsNames.IngameRewardDefault, UIDetailPoint) as UIIngameRewardDefaultDetails;
            if (_details != null)
            {
                _details.SetupItem(ItemName);
            }
        }

        protected void DespawnDetails()
        {
            if (_details != null)
            {
                _details.CloseWithFailure();
                _details = null;
            }
        }
    }
}
