/*
 * Represents a dropped consumable item in the world. Setup stores the item record, looks up its
 * data, picks its sprite, and shows a particle only for Normal grade. Picking it up runs
 * TryOperate, which needs the base check, a selected character and a successful inventory check.
 * Operate then passes the item to the inventory, and OnOperate despawns the object.
 */
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public class DropConsumable : DropObject
    {
        /// <summary>
        /// Child particle effect found by AutoGetComponents; it is shown only when the item grade
        /// is Normal.
        /// </summary>
        public ParticleEffect2D ParticleNormal;

        private ItemNames _itemName;
        private ObmeRix.Data.ItemData _itemData;
        private ObmeRix.Data.VItem _consumableItemInfo;

        public override void AutoGetComponents()
        {
            ParticleNormal = GetComponentInChildren<ParticleEffect2D>();
        }

        /// <summary>
        /// Must run before the other members are used, since TryOperate, Operate, ShowParticle and
        /// GetDropObjectNameString all read the stored item record.
        /// </summary>
        public void Setup(ObmeRix.Data.VItem vItem)
        {
            _consumableItemInfo = vItem;
            _itemName = vItem.Name;
            _itemData = ObmeRix.Data.JsonDataManager.FindItemDataClone(vItem.Name);

            SetFeedbackIndex();
            SetSprite();
            ShowParticle();
        }

        private void SetFeedbackIndex()
        {
            var category = _itemData.Category;
            // Consumables always use unlock feedback entry 0, whatever the item category.
            _unlockFeedbackIndex = 0;
        }

        private void ShowParticle()
        {
            ParticleNormal.SetActive(_consumableItemInfo.Grade == GradeNames.Normal);
        }

        private void SetSprite()
        {
            // With no renderer the sprite is simply left as it is.
            if (Renderer != null)
            {
                Renderer.TrySetSprite(TSSpriteEx.GetSpriteName(_itemName));
            }
        }

        public override bool TryOperate(TSCharacter character)
        {
            if (base.TryOperate(null) == false)
            {
                return false;
            }
            if (GameApp.GetSelectedCharacter() == null)
            {
                return false;
            }
            // Only the item name is passed here; the full item record is handed over later in
            // Operate.
            if (ObmeRix.UserInterface.UIInventoryHandler.TryTakeItem(_consumableItemInfo.Name) == false)
            {
                return false;
            }
            return true;
        }

        public override void Operate()
        {
            base.Operate();
            ObmeRix.UserInterface.UIInventoryHandler.TakeItem(_consumableItemInfo);
        }

        protected override void OnOperate()
        {
            base.OnOperate();

            // Runs after the base class has played the operate feedback and unregistered from the
            // manager, then removes the consumable from the world.
            Despawn();
        }

        public override string GetDropObjectNameString()
        {
            // 아이템의 등급으로 색상을 변경해서 사용합니다.
            return _consumableItemInfo.Grade.ToColorGradeString(StringGetter.GetString(_itemName));
        }
    }
}
