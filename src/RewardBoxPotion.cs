/*
 * Represents a potion candidate in a reward chest, always using the profile's first potion slot.
 * Setup takes the potion name from the profile and sets the icon. Select and Deselect show and
 * close a details popup, and TakeItem adds one potion unless that slot is already full, in which
 * case nothing is granted.
 */
using UnityEngine;

using ObmeRix.UserInterface;
using BeldeRen;

namespace ObmeRix
{
    public class RewardBoxPotion : RewardBoxItem
    {
        private UIIngameRewardDefaultDetails _details;

        public PotionNames PotionName { get; set; }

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

        public void Setup(int index)
        {
            Index = index;

            // Without a profile, the potion name and icon stay unset.
            if (ProfileInfo != null)
            {
                PotionName = ProfileInfo.Potion.Potion1Name;
                SetIcon();
            }
        }

        private void SetIcon()
        {
            string spriteName = TSSpriteEx.GetSpriteName(PotionName);
            Renderer.TrySetSprite(spriteName);
        }

        public override void TakeItem()
        {
            if (ProfileInfo.Potion.CheckFullPotion1() == false)
            {
                ProfileInfo.Potion.AddPotion1Count(1);
            }
        }

        private void SpawnDetails()
        {
            _details = UIManager.Instance.DetailsManager.SpawnIngameDetails(UIDetailsNames.IngameRewardDefault, UIDetailPoint) as UIIngameRewardDefaultDetails;
            if (_details != null)
            {
                _details.SetupPotion(PotionName);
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
