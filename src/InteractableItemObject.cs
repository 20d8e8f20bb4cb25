/*
 * Turns a scene object into an item pickup that adds ItemName to the inventory when operated. The
 * item and quest enums are paired with name strings: AutoSetting copies each set enum into its
 * string, and OnValidate passes each string back to TSEnumEx.ConvertTo to update the enum. A
 * pickup goes ahead only when UIInventoryHandler.TryTakeItem accepts it.
 */
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix
{
    public class InteractableItemObject : InteractionObject
    {
        public ItemNames ItemName;

        public string ItemNameAsString;

        public QuestNames QuestName;

        public string QuestNameAsString;

        public bool IsDisableRendererOnOperate;

        public GameObject Marker = null;

        public override void AutoSetting()
        {
            // A None enum leaves the stored string untouched, so clearing the enum does not erase
            // a previously saved name.
            if (ItemName != ItemNames.None)
            {
                ItemNameAsString = ItemName.ToString();
            }
            if (QuestName != QuestNames.None)
            {
                QuestNameAsString = QuestName.ToString();
            }
        }

        protected override void OnValidate()
        {
            base.OnValidate();

            TSEnumEx.ConvertTo(ref ItemName, ItemNameAsString);
            TSEnumEx.ConvertTo(ref QuestName, QuestNameAsString);
        }

        public override bool DetermineActivate()
        {
            // Without an item there is nothing to pick up, so the object never activates, whatever
            // the base rules say.
            if (ItemName == ItemNames.None)
            {
                return false;
            }

            return base.DetermineActivate();
        }

        protected override void OnOperate()
        {
            base.OnOperate();

            var takeItem = UserInterface.UIInventoryHandler.TryTakeItem(ItemName);
            // When TryTakeItem returns false, nothing changes and the object stays unlocked, so it
            // can be operated again later.
            if (takeItem == true)
            {
                Data.VItem item = Data.Game.VItemGenerator.CreateItem(ItemName);
                UserInterface.UIInventoryHandler.TakeItem(item);
                if (UIManager.Instance != null)
                {
                    UIManager.Instance.SpawnItemMessage(ItemName, null);
                }
                if (IsDisableRendererOnOperate)
                {
                    DeactivateRenderer();
                }
                if (Marker != null)
                {
                    Marker.SetActive(false);
                }
                // Every optional step above runs first. The object is then locked and the
                // configured quest, if any, is completed.
                Lock();
                CompleteQuests();
            }
        }

        private void CompleteQuests()
        {
            if (QuestName != QuestNames.None)
            {
                ProfileInfo.Quest.Complete(QuestName);
            }
        }

        public override string GetInteractionString()
        {
            return JsonDataManager.FindStringClone(EStringKey.Pickup.ToString());
        }
    }
}
