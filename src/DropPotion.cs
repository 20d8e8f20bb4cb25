/*
 * A potion pickup whose name and sprite come from the first potion slot in the player profile. It
 * refuses pickup and shows a full-potion soliloquy when that slot is full, and otherwise adds one
 * potion and despawns.
 */
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.Rendering;

namespace ObmeRix
{
    public class DropPotion : DropObject
    {
        public override string GetDropObjectNameString()
        {
            return ProfileInfo.Potion.Potion1Name.GetString();
        }

        public void Setup()
        {
            SetSprite();
        }

        private void SetSprite()
        {
            if (Renderer != null)
            {
                var imageName = ProfileInfo.Potion.Potion1Name.GetSpriteName();
                if (imageName != null)
                {
                    Renderer.TrySetSprite(imageName);
                }
            }
        }

        public override bool TryOperate(TSCharacter character = null)
        {
            if (base.TryOperate(character) == false)
            {
                return false;
            }

            if (ProfileInfo.Potion.CheckFullPotion1() == true)
            {
                SpawnSoliloquy();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Overrides OnOperate rather than Operate, so the count rises by one and the pickup is
        /// removed after the base handling.
        /// </summary>
        protected override void OnOperate()
        {
            base.OnOperate();
            ProfileInfo.Potion.AddPotion1Count(1);

            Despawn();
        }

        private void SpawnSoliloquy()
        {
            UIManager.Instance.SpawnSoliloquy(SoliloquyTypes.FullPotion);
        }
    }
}
