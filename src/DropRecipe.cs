/*
 * A recipe pickup. When the recipe's data is valid, Setup sets the feedback index, a fixed scroll
 * sprite and the particle for its grade, and it always plays the miscellaneous drop sound at the
 * pickup's position. Operate teaches the recipe to the selected character and spawns a notice when
 * it is new. If the character already knows it, a soliloquy is shown instead, and the pickup is
 * removed in either case.
 */
using System;
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.Rendering;

namespace ObmeRix
{
    public class DropRecipe : DropObject
    {
        public ParticleEffect2D ParticleNormal;
        public ParticleEffect2D ParticleMagic;
        public ParticleEffect2D ParticleRare;
        public ParticleEffect2D ParticleLegendary;

        private RecipeNames _recipeName;
        private RecipeData _recipeData;

        /// <summary>
        /// Looks up the four grade effects by their child paths under GradeParticle.
        /// </summary>
        public override void AutoGetComponents()
        {
            ParticleNormal = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Normal");
            ParticleMagic = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Magic");
            ParticleRare = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Rare");
            ParticleLegendary = this.FindComponent<ParticleEffect2D>("GradeParticle/vfx_drop_item_tinkle_Legendary");
        }

        public override string GetDropObjectNameString()
        {
            // Joins the recipe's name string and the string found under the key Recipe with one
            // space.
            return string.Format("{0} {1}", _recipeName.GetString(), JsonDataManager.FindStringClone("Recipe"));
        }

        public void Setup(RecipeNames recipeName)
        {
            _recipeName = recipeName;
            _recipeData = JsonDataManager.FindRecipeDataClone(recipeName);

            // Invalid data leaves the sprite, particles and feedback index untouched, but the
            // sound below still plays.
            if (_recipeData.IsValid() == true)
            {
                SetFeedbackIndex();
                SetSprite();
                ShowParticle();
            }

            AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Miscellaneous_Drop, position);
        }

        public override void Operate()
        {
            base.Operate();

            VCharacter character = GameApp.GetSelectedCharacter();
            // With no selected character, nothing is learned or shown, yet the pickup is still
            // deselected and despawned.
            if (character != null)
            {
                if (character.Recipe.Contains(_recipeName) == false)
                {
                    character.Recipe.Add(_recipeName);
                    SpawnQuestNotice();
                }
                else
                {
                    ResourcesManager.SpawnSoliloquy(StringGetter.GetString(SoliloquyTypes.TakedItem));
                }
            }

            Deselect();
            Despawn();
        }

        private void SpawnQuestNotice()
        {
            string noticeText;
            if (_recipeData.Grade != GradeNames.None)
            {
                // The notice is built from the recipe enum's identifier text. The grade variant is
                // used for any grade other than None.
                noticeText = StringGetter.GetObtainNoticeString(_recipeName.ToString(), _recipeData.Grade);
            }
            else
            {
                noticeText = StringGetter.GetObtainNoticeString(_recipeName.ToString());
            }

            string iconName = _recipeName.GetSpriteName();
            ResourcesManager.SpawnQuestNotice(noticeText, iconName);
        }

        private void SetFeedbackIndex()
        {
            // Every recipe uses index 0.
            _unlockFeedbackIndex = 0;
        }

        private void SetSprite()
        {
            if (Renderer != null)
            {
                // Every recipe shows the same scroll image, whatever its name or grade.
                string spriteName = "ui_recipe_inven_image_runescroll";
                Renderer.TrySetSprite(spriteName);
            }
        }

        private void ShowParticle()
        {
            ParticleNormal?.SetActive(_recipeData.Grade == GradeNames.Normal);
            ParticleMagic?.SetActive(_recipeData.Grade == GradeNames.Magic);
            ParticleRare?.SetActive(_recipeData.Grade == GradeNames.Rare);
            ParticleLegendary?.SetActive(_recipeData.Grade == GradeNames.Legendary);
        }
    }
}
