/*
 * A rune offered as a reward box item: Setup stores the slot index and rune name and sets the
 * rune's sprite, selecting it shows a default reward details panel for the rune until deselection,
 * and taking it hands the rune to UIInventoryHandler.
 */
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class RewardBoxRune : RewardBoxItem
    {
        public RuneNames RuneName { get; set; }

        /// <summary>
        /// Panel spawned on Select and reset to null in DespawnDetails, so repeated deselects do
        /// nothing.
        /// </summary>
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

        public void Setup(int index, RuneNames runeName)
        {
            Index = index;
            RuneName = runeName;

            SetIcon();
        }

        private void SetIcon()
        {
            Renderer.TrySetSprite(TSSpriteEx.GetSpriteName(RuneName));
        }

        public override void TakeItem()
        {
            UIInventoryHandler.TakeRune(RuneName);
        }

        private void SpawnDetails()
        {
            // The cast gives null for any other panel type, and then the rune is not set up on it.
            _details = XStaticBehaiour<UIManager>.Instance.DetailsManager.SpawnIngameDetails(
                UIDetailsNames.IngameRewardDefault, UIDetailPoint) as UIIngameRewardDefaultDetails;
            if (_details != null)
            {
                _details.SetupRune(RuneName);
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
