/*
 * Tests the runeword flow on top of TradeTest, using a crafting page assembled by hand. The first
 * test picks up three runes, refreshes the page for Dancing Flame, drops a magic sword on it and
 * clicks the craft button. It then checks the crafted sword's price, name, grade and rolled
 * option, and what equipping and unequipping it does to stats and skills. The second test equips a
 * sword already upgraded in code, presses the skill's key, and checks the buff just before and
 * just after its rolled duration. BuildCrafting, AddSlotIcons and AddAnimationImage wire up the
 * object tree and the references the page reads.
 */
using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P15: the three runes of Dancing Flame, picked up from the ground, let the Book of Runes turn
    /// a magic sword into the runeword for 50 magic stones; once equipped, its rolled buff option
    /// and its skill come through the inventory.
    /// </summary>
    public class RunewordTests : TradeTest
    {
        [Test]
        public void CollectedRunes_CraftRuneword_OptionsApplyWhenEquipped()
        {
            // Profile is read right after, so the profile is started first. The 50 magic stones
            // are exactly what the craft must spend, leaving the 0 asserted after the click.
            StartProfile();
            SpawnPlayer();
            Profile.Currency.Add(CurrencyNames.MagicStone, 50);

            foreach (RuneNames runeName in new[] { RuneNames.Fehu, RuneNames.Uruz, RuneNames.Thurisaz })
            {
                // Each rune is a DropRune object named after its rune. Setup chooses the rune and
                // Operate stands in for the pickup. Only Thurisaz, the last of the three, is
                // checked afterwards.
                DropRune rune = BuildInteractionObject<DropRune>("DropRune" + runeName);
                rune.Setup(runeName);
                rune.Operate();
            }
            Assert.IsTrue(Profile.Rune.Contains(RuneNames.Thurisaz));

            // The page comes back already active. Refresh loads the Dancing Flame recipe, and one
            // frame is run before any item is assigned.
            UIBookOfRunesCrafting crafting = BuildCrafting();
            crafting.Refresh(JsonDataManager.FindRunewordData(ItemNames.DancingFlame));
            Engine.Frame();

            VItem sword = VItemGenerator.CreateEquipment(ItemNames.OneHandedSword1, 1, GradeNames.Magic);
            UIInventoryHandler.TakeItem(sword);
            // The open bag shows the sword in a bag slot, from which it is dropped on the book.
            sword.SetAssingedSlot(ItemAssingedSlots.BagSlot);
            // The first option and the player's current value for that stat are read before
            // crafting, so baseValue is the reference for every stat check below.
            ItemOption firstOption = sword.FindOptionStats(0);
            StatSystem stats = CharacterManager.Instance.Player.Stat;
            float baseValue = stats.FindValue(firstOption.Name);
            // The sword reaches the page through the global event rather than by setting the slot.
            // The asserts confirm the slot holds this same instance and the craft button is
            // unlocked.
            GlobalEvent<VItem>.Send(GlobalEventType.ITEM_BOOKOFRUNES_ITEM_ASSIGNED, sword);
            Assert.AreSame(sword, crafting.ItemSlot.AssignedItemInfo);
            Assert.IsFalse(crafting.CraftingButton.IsLocked);

            // A left pointer click is sent through the EventSystem's pointerClickHandler, the
            // route a real mouse click takes.
            PointerEventData click = new PointerEventData(EventSystem.current);
            click.button = PointerEventData.InputButton.Left;
            ExecuteEvents.Execute(crafting.CraftingButton.gameObject, click, ExecuteEvents.pointerClickHandler);

            // Crafting changes the same VItem in place. Its name becomes the runeword and its
            // grade Legendary, and it gains one option with a duration of 3 or 4 and a value in
            // the range 0.1 to under 0.3. The page's item slot is emptied.
            Assert.AreEqual(0, Profile.Currency.Find(CurrencyNames.MagicStone));
            Assert.AreEqual(ItemNames.DancingFlame, sword.Name);
            Assert.AreEqual(GradeNames.Legendary, sword.Grade);
            Assert.AreEqual(1, sword.RunewordOptions.Count);
            RunewordOption option = sword.RunewordOptions[0];
            Assert.AreEqual(BuffNames.DancingFlame, option.BuffName);
            Assert.AreEqual(StatNames.FireDamageRate, option.StatName);
            CollectionAssert.Contains(new[] { 3f, 4f }, option.Duration);
            Assert.IsTrue(option.StatValue >= 0.1f && option.StatValue < 0.3f);
            Assert.IsNull(crafting.ItemSlot.AssignedItemInfo);
            Assert.AreEqual(baseValue, stats.FindValue(firstOption.Name), "a sword in the bag adds nothing");

            // Equipping into the weapon slot makes the inventory report the rolled value and
            // duration and grants the skill at level 1. It also adds the first option to the stat:
            // for example, a base of 10 with an option of 2 gives 12, within 0.001.
            Profile.Inventory.Equip(CharacterNames.MagicSwordman, EquipmentSlotTypes.Weapons, sword);
            Assert.AreEqual(option.StatValue, Profile.Inventory.GetEquipedRunewordOptionStatValue(BuffNames.DancingFlame));
            Assert.AreEqual(option.Duration, Profile.Inventory.GetEquippedLegendaryOptionDuration(BuffNames.DancingFlame));
            Assert.AreEqual(1, Character.Skill.FindTotalLevel(SkillNames.DancingFlame));
            Assert.AreEqual(baseValue + firstOption.Value, stats.FindValue(firstOption.Name), 0.001f);

            // Unequipping by SID must undo both the stat and the skill.
            Profile.Inventory.Unequip(sword.SID);
            Assert.AreEqual(baseValue, stats.FindValue(firstOption.Name), 0.001f);
            Assert.IsFalse(Character.Skill.Contains(SkillNames.DancingFlame));
        }

        /// <summary>
        /// Equipping the runeword puts its skill on a free key; cast from it, the buff adds the
        /// sword's rolled FireDamageRate for the rolled duration, then ends.
        /// </summary>
        [Test]
        public void EquippedRuneword_SkillCastFromItsKey_BuffsTheRollForTheRolledDuration()
        {
            // This test builds the scene with GameScene and ItemsScene, including the HUD, and
            // lets two frames pass before creating the sword. UpgradeRuneword converts it without
            // the crafting page.
            VProfile profile = GameScene.StartGame();
            ItemsScene.BuildHUD();
            PlayerCharacter player = ItemsScene.BuildPlayer(CharacterNames.MagicSwordman);
            Engine.Frames(2);
            VItem sword = VItemGenerator.CreateEquipment(ItemNames.OneHandedSword1, 1, GradeNames.Magic);
            sword.UpgradeRuneword(ItemNames.DancingFlame);
            UIInventoryHandler.TakeItem(sword);
            profile.Inventory.Equip(CharacterNames.MagicSwordman, EquipmentSlotTypes.Weapons, sword);
            RunewordOption option = sword.RunewordOptions[0];
            float fireDamageRate = player.Stat.FindValue(StatNames.FireDamageRate);

            // The key is whatever ActionName the skill received on equip, pressed as a Rewired
            // button of player 0.
            ActionNames key = Character.Skill.Find(SkillNames.DancingFlame).ActionName;
            ReInput.players.GetPlayer(0).PressButton(key.ToString());
            // With a duration of 3, the first check runs at 2.8 seconds while the buff is on. The
            // second, at 3.2 seconds, expects the stat back at its old value and no buff entry.
            Engine.RunFor(option.Duration - 0.2f);
            Assert.AreEqual(fireDamageRate + option.StatValue, player.Stat.FindValue(StatNames.FireDamageRate), 0.001f);

            Engine.RunFor(0.4f);
            Assert.AreEqual(fireDamageRate, player.Stat.FindValue(StatNames.FireDamageRate), 0.001f);
            Assert.IsFalse(player.Buff.ContainsKey(BuffNames.DancingFlame));
        }

        /// <summary>
        /// The crafting page of the Book of Runes with the references its prefab holds (set while
        /// the page is inactive, so that its Awake finds them).
        /// </summary>
        private static UIBookOfRunesCrafting BuildCrafting()
        {
            // The root stays inactive until every reference below is set.
            GameObject root = new GameObject("UIBookOfRunesPopup");
            root.SetActive(false);
            UIBookOfRunesCrafting crafting = AddChild<UIBookOfRunesCrafting>(root.transform, "Crafting");
            crafting.Popup = root.AddComponent<UIBookOfRunesPopup>();

            crafting.ItemSlot = AddChild<UIBookOfRunesItemSlot>(crafting, "#Left/Item Slot Tile");
            AddSlotIcons(crafting.ItemSlot);
            crafting.ItemSlot.FillLine = AddChild<Image>(crafting.ItemSlot, "Fill Line");
            crafting.ItemSlot.TSUIAnimationImage = AddAnimationImage(crafting.ItemSlot, "Success VFX Image");
            crafting.UpgradeItemSlot = AddChild<UIBookOfRunesUpgradeItemSlot>(crafting, "#Right/Upgrade Item Slot");
            AddSlotIcons(crafting.UpgradeItemSlot);
            crafting.CraftingButton = AddChild<UIBookOfRunesCraftingButton>(crafting, "#Right/Crafting Button");
            crafting.CraftingButton.ButtonIcon = AddChild<Image>(crafting.CraftingButton, "Button Icon");
            crafting.CraftingButton.Crafting = crafting;
            crafting.PriceText = AddChild<UILocalizedText>(crafting, "#Right/Craft Price Text");
            crafting.RequiredRuneRect = AddChild<RectTransform>(crafting, "#Left/#Required Runes");

            // Three groups, for recipes of three, four and five runes. Group g is at path
            // Runes(g+3) and holds g+3 rune widgets. Its CanvasGroup is added at the group's own
            // path.
            crafting.RuneGroups = new UIBookOfRunesRequiredRuneGroup[3];
            for (int g = 0; g < 3; g++)
            {
                string path = "#Left/#Required Runes/Runes" + (g + 3);
                UIBookOfRunesRequiredRuneGroup group = AddChild<UIBookOfRunesRequiredRuneGroup>(crafting, path);
                group.CanvasGroup = AddChild<CanvasGroup>(crafting, path);
                group.RequiredRunes = new UIBookOfRunesRequiredRune[g + 3];
                for (int i = 0; i < group.RequiredRunes.Length; i++)
                {
                    UIBookOfRunesRequiredRune rune = AddChild<UIBookOfRunesRequiredRune>(group, "Rune" + i);
                    rune.AnimationImage = AddChild<Image>(rune, "Animation Image");
                    rune.ActivateIcon = AddChild<Image>(rune, "Activate Icon");
                    rune.FillImage = AddChild<Image>(rune, "Fill Image");
                    rune.RuneIcon = AddChild<Image>(rune, "Rune Icon");
                    rune.IndexText = AddChild<TMPro.TextMeshProUGUI>(rune, "Index Text");
                    group.RequiredRunes[i] = rune;
                }
                crafting.RuneGroups[g] = group;
            }

            // Activating only now lets the components start with all references already in place.
            root.SetActive(true);
            return crafting;
        }

        /// <summary>
        /// Both slot types are UIItemSlotTile, so one helper gives each an animated item icon and a
        /// grade image.
        /// </summary>
        private static void AddSlotIcons(UIItemSlotTile slot)
        {
            slot.AssignedItemIcon = AddAnimationImage(slot, "Item Icon");
            slot.AssignedItemGrade = AddChild<Image>(slot, "Item Grade Icon");
        }

        /// <summary>
        /// Wraps an Image child named Animation Image inside a TSUIAnimationImage at the given
        /// path.
        /// </summary>
        private static TSUIAnimationImage AddAnimationImage(Component parent, string path)
        {
            TSUIAnimationImage image = AddChild<TSUIAnimationImage>(parent, path);
            image.AnimationImage = AddChild<Image>(image, "Animation Image");
            return image;
        }
    }
}
