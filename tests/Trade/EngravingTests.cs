/*
 * Drives the engraving table end to end. A magic sword is taken into the inventory and the table
 * is opened through its NPC. The sword and its first sub option are chosen by global events rather
 * than clicks. Engrave clicks are sent as pointer events, the confirmation popup is set up on the
 * same option index, and its confirm button writes the chosen reroll into the sword. Both popups
 * are assembled from empty GameObjects wired by hand.
 */
using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P14 (engraving): the table prices an item by level and grade; engraving a sub option spends
    /// the magic stones and rerolls only that option. Without the stones nothing happens.
    /// </summary>
    public class EngravingTests : TradeTest
    {
        [Test]
        public void Engrave_SpendsMagicStones_RerollsOnlyTheChosenSubOption()
        {
            StartProfile();
            VItem sword = VItemGenerator.CreateEquipment(ItemNames.OneHandedSword1, 1, GradeNames.Magic);
            UIInventoryHandler.TakeItem(sword);
            ItemOption[] before = sword.GetTypeInOptions(ItemOptionTypes.Sub);
            // At least one sub option is needed, since index 0 is the one engraved.
            Assert.GreaterOrEqual(before.Length, 1);
            // Name and value are saved as text so the later check does not depend on the option
            // objects themselves.
            string[] kept = new string[before.Length];
            for (int i = 0; i < before.Length; i++)
            {
                kept[i] = before[i].Name + ":" + before[i].Value;
            }

            // Hanks the blacksmith opens his engraving table.
            UIItemEngravingPopup table = OpenThroughNPC(NPCNames.Hanks, BuildEngravingPopup());
            CollectionAssert.AreEqual(new[] { "Hanks", "Blacksmith", "Bring me magic or rare gear and I will engrave it anew." }, BubbleTexts(table));
            GlobalEvent<VItem>.Send(GlobalEventType.ITEM_ENGRAVING_ASSIGNED, sword);
            // The index sent here is what SelectStatIndex reports and what the confirm popup later
            // receives.
            GlobalEvent<int>.Send(GlobalEventType.ITEM_ENGRAVING_SELECT_OPTION, 0);

            // Level 1 magic: 10 x 1 x 1.5.
            Assert.AreEqual(15, table.Price);
            Assert.AreEqual(0, table.SelectStatIndex);
            // This first click comes before any magic stones are added.
            LeftClick(table.Button);
            Assert.AreEqual(0, sword.StatOptions.EngravingCount, "no stones, no engraving");

            Profile.Currency.Add(CurrencyNames.MagicStone, 20);
            LeftClick(table.Button);
            // The 20 stones minus the 15 price leave 5.
            Assert.AreEqual(5, Profile.Currency.Find(CurrencyNames.MagicStone));
            Assert.AreEqual(1, sword.StatOptions.EngravingCount);

            // The confirmation offers newly rolled options for the chosen one; the player picks one.
            UIItemEngravingConfirmPopup confirm = BuildConfirmPopup();
            // Setup gets the index that was selected at the table, so the reroll targets the
            // option that was paid for.
            confirm.Setup(sword, table.SelectStatIndex);
            // Two new candidates are rolled for the option at ChangeIndex and the first is taken.
            // SelectedOption is set directly instead of clicking an entry in the list.
            ItemOption picked = ItemCreateHandler.GetNewSubOptions(sword, 2, confirm.ChangeIndex)[0];
            confirm.SelectedOption = picked;
            // Confirming writes the picked option into the sword; no stones are spent here, since
            // the table click already paid.
            confirm.ConfirmButton.CallClickEvent();

            ItemOption[] after = sword.GetTypeInOptions(ItemOptionTypes.Sub);
            Assert.AreEqual(before.Length, after.Length);
            Assert.AreEqual(picked.Name, after[0].Name);
            Assert.AreEqual(picked.Value, after[0].Value);
            // The loop starts at 1 because every option after the chosen one must still match its
            // saved text.
            for (int i = 1; i < after.Length; i++)
            {
                Assert.AreEqual(kept[i], after[i].Name + ":" + after[i].Value);
            }
            Assert.AreEqual(0, sword.StatOptions.EngravingIndexIndex);
            // The next engraving of the same item costs more: 10 x 1 x 1.5 x (1 x 1.5) = 22.5, which
            // rounds to the even 22.
            Assert.AreEqual(22, table.Price);

            // A higher level is priced from its own row: level 5 magic is 50 x 5 x 1.5.
            GlobalEvent<VItem>.Send(GlobalEventType.ITEM_ENGRAVING_ASSIGNED, VItemGenerator.CreateEquipment(ItemNames.Helmet5, 5, GradeNames.Magic));
            // The helmet has not been engraved, so no repeat factor applies, and the table
            // reprices on assignment without a frame passing.
            Assert.AreEqual(375, table.Price);
        }

        /// <summary>
        /// Sends a left-button click straight to the component's GameObject through ExecuteEvents,
        /// which calls its pointer-click handler without any raycast.
        /// </summary>
        private static void LeftClick(Component target)
        {
            PointerEventData click = new PointerEventData(EventSystem.current);
            click.button = PointerEventData.InputButton.Left;
            ExecuteEvents.Execute(target.gameObject, click, ExecuteEvents.pointerClickHandler);
        }

        /// <summary>
        /// The engraving table's screen as its prefab holds it, inactive.
        /// </summary>
        private static UIItemEngravingPopup BuildEngravingPopup()
        {
            // Each part gets a child object at its prefab path and is assigned to the popup's
            // field, because an empty GameObject carries none of these references.
            UIItemEngravingPopup popup = BuildPopupPrefab<UIItemEngravingPopup>(UIPopupNames.ItemEngraving);
            popup.OptionGroup = AddChild<UIItemEngravingOptionGroup>(popup, "Rect/Options");
            popup.StatGroup = AddChild<UIItemEngravingStatGroup>(popup, "Rect/Stats");
            popup.StatGroup.StatTexts = new[] { AddChild<UILocalizedText>(popup.StatGroup, "Stat Text") };
            popup.SlotTile = AddChild<UIItemEngravingSlotTile>(popup, "Rect/Slot Tile");
            popup.SlotTile.AssignedItemIcon = AddChild<TSUIAnimationImage>(popup.SlotTile, "Item Icon");
            popup.SlotTile.AssignedItemIcon.AnimationImage = AddChild<Image>(popup.SlotTile.AssignedItemIcon, "Animation Image");
            popup.SlotTile.AssignedItemGrade = AddChild<Image>(popup.SlotTile, "Item Grade Icon");
            popup.Button = AddChild<UIItemEngravingButton>(popup, "Rect/Engraving Button");
            popup.Button.ButtonIcon = AddChild<Image>(popup.Button, "Button Icon");
            popup.Button.Popup = popup;
            popup.PriceText = AddChild<TMPro.TextMeshProUGUI>(popup, "Rect/Currency/Price Text");
            return popup;
        }

        private static UIItemEngravingConfirmPopup BuildConfirmPopup()
        {
            // Unlike the table, the confirm popup is a new active GameObject rather than one built
            // from a popup prefab.
            UIItemEngravingConfirmPopup popup = new GameObject("UIItemEngravingConfirmPopup").AddComponent<UIItemEngravingConfirmPopup>();
            popup.LayoutGroup = AddChild<RectTransform>(popup, "Rect/#LayoutGroup");
            popup.BeforeOptionText = AddChild<UILocalizedText>(popup, "Rect/Before Option Text");
            popup.ConfirmButton = AddChild<UIItemEngravingConfirmButton>(popup, "Rect/Confirm Button");
            popup.ConfirmButton.ButtonIcon = AddChild<Image>(popup.ConfirmButton, "Button Icon");
            popup.ConfirmButton.Popup = popup;
            return popup;
        }
    }
}
