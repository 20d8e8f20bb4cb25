/*
 * Turns a dropped equipment item into a pickup. Setup stores the item and looks up its data by
 * name, then picks the sprite, grade particle, outline and drop sounds from that data. Picking it
 * up is a two-step exchange with the base drop object. TryOperate checks the base rules, that a
 * character is selected and that the inventory has room. Operate then hands the item to the
 * inventory and removes the pickup.
 */
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.Rendering;

namespace ObmeRix
{
    public class DropEquipment : DropObject
    {
        /// <summary>
        /// One effect per grade. ShowParticle switches the Normal, Magic, Rare and Legendary
        /// effects on or off to match the item's grade.
        /// </summary>
        public ParticleEffect2D ParticleNormal;
        public ParticleEffect2D ParticleMagic;
        public ParticleEffect2D ParticleRare;
        public ParticleEffect2D ParticleUnique;
        public ParticleEffect2D ParticleSet;
        public ParticleEffect2D ParticleLegendary;

        /// <summary>
        /// These are filled by Setup and read by every other method here, so they hold meaningful
        /// values only after Setup has run.
        /// </summary>
        private ItemNames _itemName;
        private ItemData _itemData;
        private VItem _equipmentInfo;

        public override string GetDropObjectNameString()
        {
            return _equipmentInfo.Grade.ToColorGradeString(_itemName.GetString());
        }

        /// <summary>
        /// The fields are assigned first because each helper below reads them. A legendary weapon,
        /// armor or accessory plays both its category sound and the legendary sound.
        /// </summary>
        public void Setup(VItem vItem)
        {
            _equipmentInfo = vItem;
            _itemName = vItem.Name;
            _itemData = JsonDataManager.FindItemDataClone(vItem.Name);

            SetFeedbackIndex();
            SetSprite();
            ShowParticle();
            PlayCategorySFX();
            PlayLegendarySFX();
        }

        /// <summary>
        /// Returns true only when the base check passes, a character is selected and the inventory
        /// reports it can take an item of this name. A full inventory also spawns a warning text.
        /// </summary>
        public override bool TryOperate(TSCharacter character)
        {
            if (base.TryOperate(character) == false)
            {
                return false;
            }

            VCharacter firstDrawPlayer = GameApp.GetSelectedCharacter();
            if (firstDrawPlayer == null)
            {
                return false;
            }

            if (UIInventoryHandler.TryTakeItem(_equipmentInfo.Name))
            {
                return true;
            }
            else
            {
                // 가방이 가득 차서 획득할 수 없습니다.
                SpawnWarningInventoryFullText();
            }
            return false;
        }

        public override void Operate()
        {
            base.Operate();
            UIInventoryHandler.TakeItem(_equipmentInfo);

            Deselect();
            Despawn();
        }

        /// <summary>
        /// Weapons get index 0, armor 1 and accessories 2. Any other category falls back to 0, the
        /// same as weapons.
        /// </summary>
        private void SetFeedbackIndex()
        {
            if (_itemData.Category.IsWeapon())
            {
                _unlockFeedbackIndex = 0;
            }
            else if (_itemData.Category.IsArmor())
            {
                _unlockFeedbackIndex = 1;
            }
            else if (_itemData.Category.IsAccessories())
            {
                _unlockFeedbackIndex = 2;
            }
            else
            {
                _unlockFeedbackIndex = 0;
            }
        }

        private void SetSprite()
        {
            if (Renderer != null)
            {
                var imageName = _itemName.GetSpriteName();
                // With no sprite name the method returns before the outline is shown or coloured.
                if (imageName == null)
                {
                    return;
                }

                // Legendary items use the first sprite loaded for that texture name, and only if
                // the loaded set passes IsValid. Other grades set the sprite by name.
                if (_equipmentInfo.Grade != GradeNames.Legendary)
                {
                    Renderer.TrySetSprite(imageName);
                }
                else
                {
                    var sprites = ResourcesManager.LoadSpriteInTexture(imageName);
                    if (sprites.IsValid() == true)
                    {
                        Renderer.TrySetSprite(sprites[0]);
                    }
                }

                ShowOutline();
                SetOutlineColor(_equipmentInfo.Grade);
            }
        }

        private void ShowParticle()
        {
            ParticleNormal?.SetActive(_equipmentInfo.Grade == GradeNames.Normal);
            ParticleMagic?.SetActive(_equipmentInfo.Grade == GradeNames.Magic);
            ParticleRare?.SetActive(_equipmentInfo.Grade == GradeNames.Rare);
            ParticleLegendary?.SetActive(_equipmentInfo.Grade == GradeNames.Legendary);
        }

        private void PlayCategorySFX()
        {
            if (_itemData.Category.IsWeapon())
            {
                AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Weapon_Drop);
            }
            else if (_itemData.Category.IsArmor())
            {
                AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Armor_Drop);
            }
            else if (_itemData.Category.IsAccessories())
            {
                AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Accessory_Drop);
            }
            else
            {
                AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Miscellaneous_Drop);
            }
        }

        private void PlayLegendarySFX()
        {
            if (_equipmentInfo.Grade == GradeNames.Legendary)
            {
                AudioManager.Instance.PlaySFXOneShot(SoundNames.Legendary_Drop);
            }
        }
    }
}
