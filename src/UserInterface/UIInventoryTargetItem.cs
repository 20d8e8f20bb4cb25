/*
 * Tracks the item being dragged in the inventory and shows its icon. Select stores the item, picks
 * the icon sprite from its data and plays a pickup sound for weapons; Deselect plays a drop sound
 * chosen by category, clears the item and despawns the object through ResourcesManager. The pool
 * hooks do nothing, so the held item is cleared only by Deselect.
 */
namespace ObmeRix.UserInterface
{
    using UnityEngine;
    using UnityEngine.UI;

    using ObmeRix.Data;
    using ObmeRix.Resource;
    using ObmeRix.Audio;

    using DG.Tweening;
    using Lean.Pool;
    using BeldeRen;
    using Action = System.Action;
    using Random = System.Random;

    public class UIInventoryTargetItem : BeldeRen.XBehaviour, IPoolable
    {
        public Image ItemIcon;

        public VItem ItemInfo { get; set; }

        public override void AutoGetComponents()
        {
            ItemIcon = GetComponentInChildren<Image>();
        }

        #region Pool
        public void OnSpawn()
        {
        }

        public void OnDespawn()
        {
        }
        #endregion

        // 드래그된 아이템 정보 반환
        public VItem GetTargetItem()
        {
            // Callers get null along with a warning when nothing is held.
            if (ItemInfo == null)
            {
                Log.Warning(LogTags.InventoryPopup_DataFlow, "Inventory :Target Null입니다. 정보를 가져올 수 없습니다.");
                return null;
            }

            return ItemInfo;
        }

        // 드래그 아이템 선택
        public void Select(VItem targetItem)
        {
            ItemInfo = targetItem;
            // The icon and sound steps read ItemInfo, so the item must be stored first.
            SetIconSprite(ItemInfo.Name);
            SpawnPickupSFX();
            Log.Info(LogTags.Item, "드래그한 아이템을 선택합니다. {0}", ItemInfo.Name.ToLogString());
        }

        // 드래그 아이템 선택 해제
        public void Deselect()
        {
            Log.Info(LogTags.Item, "드래그한 아이템을 선택해제합니다. {0}", ItemInfo.Name.ToLogString());
            SpawnDropSFX();

            if (ItemInfo != null)
            {
                ItemInfo = null;
            }

            // Despawns its own game object, so this instance is not to be used after Deselect.
            ResourcesManager.Despawn(gameObject);
        }

        private void SetIconSprite(ItemNames itemName)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(ItemInfo.Name);

            // Nothing is changed on the icon when the item data lookup fails.
            if (DataValidator.IsValid(itemData) == true)
            {
                if (itemData.Type == ItemTypes.Prayers)
                {
                    // Prayers items take their sprite from the PrayersNames value parsed from the
                    // item name's text; all other items take it from the item name directly.
                    string spriteName = TSSpriteEx.GetSpriteName(TSEnumEx.ConvertTo<PrayersNames>(itemData.Name.ToString()));
                    SetIconSprite(spriteName);
                    return;
                }

                SetIconSprite(TSSpriteEx.GetSpriteName(ItemInfo.Name));
            }
        }

        private void SetIconSprite(string spriteName)
        {
            // A standalone sprite wins; otherwise the first sprite sliced from a texture of that
            // name is used, and the icon keeps its old sprite when neither loads.
            Sprite sprite = ResourcesManager.LoadSprite(spriteName);
            if (sprite != null)
            {
                ItemIcon.SetSprite(sprite, true);
                return;
            }

            Sprite[] spriteArray = ResourcesManager.LoadSpriteInTexture(spriteName);
            if (spriteArray != null && spriteArray.Length > 0)
            {
                ItemIcon.SetSprite(spriteArray[0], true);
            }
        }

        // 아이템 집는 사운드
        private void SpawnPickupSFX()
        {
            if (ItemInfo != null)
            {
                ItemData itemData = JsonDataManager.FindItemDataClone(ItemInfo.Name);
                // Only weapons have a pickup sound; other categories are picked up silently.
                if (ItemEnumChecker.IsWeapon(itemData.Category))
                {
                    AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Weapon_PickUp);
                }
            }
        }

        // 아이템 버리는 사운드
        private void SpawnDropSFX()
        {
            if (ItemInfo != null)
            {
                ItemData itemData = JsonDataManager.FindItemDataClone(ItemInfo.Name);
                // Checked in order weapon, armor, accessory; anything else gets the miscellaneous
                // drop sound.
                if (ItemEnumChecker.IsWeapon(itemData.Category))
                {
                    AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Weapon_Drop);
                }
                else if (ItemEnumChecker.IsArmor(itemData.Category))
                {
                    AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Armor_Drop);
                }
                else if (ItemEnumChecker.IsAccessories(itemData.Category))
                {
                    AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Accessory_Drop);
                }
                else
                {
                    AudioManager.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Miscellaneous_Drop);
                }
            }
        }
    }
}
