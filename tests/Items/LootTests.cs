using System.Collections.Generic;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.Stage;
using BeldeRen;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P10: the player opens a treasure box; its drop spawner generates a Rare equipment item with
    /// its options from the sheets and drops it, and the player picks it up into the bag. Reward
    /// boxes deal soul gems to choose from, or drop currency.
    /// </summary>
    public class LootTests : GameTest
    {
        [Test]
        public void TreasureBoxDropIsPickedUpIntoTheBag()
        {
            VProfile profile = GameScene.StartGame(CharacterNames.MagicSwordman);
            PlayerCharacter player = BuildField();
            ItemsScene.BuildDropEquipmentPrefab();
            ItemsScene.BuildTreasureBox(player.transform.position + Vector3.right);
            Engine.Frames(2);

            ReInput.players.GetPlayer(0).PressButton("Interact");
            Engine.RunFor(0.5f);
            ReInput.players.GetPlayer(0).PressButton("Interact");
            Engine.Frames(2);

            VEquipment taken = (VEquipment)profile.Inventory.GetItems().Find(item => item.Grade == GradeNames.Rare);
            Assert.IsNotNull(taken);
            ItemOption[] subOptions = taken.GetTypeInOptions(ItemOptionTypes.Sub);
            Assert.AreEqual(2, subOptions.Length);
            Assert.AreNotEqual(subOptions[0].Name, subOptions[1].Name);
        }

        /// <summary>
        /// A Rare item of each equipment sub-category that the item sheets give the Rare grade, made
        /// as a drop, a shop or the gamble makes it, rolls two or more different sub options.
        /// </summary>
        [Test]
        public void RareEquipmentOfEachSubCategoryRollsTwoSubOptions()
        {
            GameScene.StartGame(CharacterNames.Berserker);
            HashSet<ItemSubCategories> tried = new HashSet<ItemSubCategories>();
            foreach (ItemData data in JsonDataManager.GetItemDatas(ItemTypes.Equipment))
            {
                if (!data.IsValid() || !data.ContainsGrade(GradeNames.Rare) || !tried.Add(data.SubCategory))
                {
                    continue;
                }
                VEquipment item = VItemGenerator.CreateEquipment(data.Name, data.Level, GradeNames.Rare);
                ItemOption[] subOptions = item.GetTypeInOptions(ItemOptionTypes.Sub);
                HashSet<StatNames> stats = new HashSet<StatNames>(System.Array.ConvertAll(subOptions, option => option.Name));
                // Accessories roll one more than their grade gives.
                Assert.That(stats.Count, Is.GreaterThanOrEqualTo(2).And.EqualTo(subOptions.Length), data.SubCategory.ToString());
                Assert.IsFalse(stats.Contains(StatNames.None), data.SubCategory.ToString());
            }
            Assert.AreEqual(6, tried.Count);
        }

        /// <summary>
        /// A soul gem reward box, then an advanced one, each opened by the player: of the three
        /// gems each deals, the player takes one that is not a Strength gem, which goes into the
        /// bag and adds its stat to the character.
        /// </summary>
        [Test]
        public void SoulGemRewardBoxesGiveTheTakenGemsStat()
        {
            VProfile profile = GameScene.StartGame(CharacterNames.MagicSwordman);
            PlayerCharacter player = BuildField();
            ItemsScene.BuildRewardBoxPrefab();
            ItemsScene.BuildRewardSoulGemPrefab();

            foreach (RewardTypes rewardType in new[] { RewardTypes.SoulGem, RewardTypes.AdvancedSoulGem })
            {
                RewardBox box = ResourcesManager.SpawnRewardBox(rewardType, player.transform.position + Vector3.right);
                Engine.RunFor(1.1f);
                Interact(box);
                Engine.RunFor(1.6f);

                // Not the gem at index 0, whose pick would leave the box open to a later box's pick
                // (RewardBox.SelectItem); of the other two, at most one is a Strength gem.
                RewardSoulGem gem = null;
                for (int i = 1; i < box.ItemPoints.Length && gem == null; i++)
                {
                    gem = box.ItemPoints[i].GetComponentInChildren<RewardSoulGem>();
                    gem = gem.SoulGemName.ToString().Contains("Strength") ? null : gem;
                }
                SoulGemData gemData = JsonDataManager.FindSoulGemDataClone(gem.SoulGemName);
                float before = player.Stat.FindValue(gemData.Stats[0]);
                Interact(gem);

                Assert.IsTrue(profile.Inventory.Contains(gem.SoulGemName.ToString().ConvertTo<ItemNames>()), gem.SoulGemName.ToString());
                Assert.AreEqual(1, GameApp.GetSelectedCharacter().SoulGem.FindCount(gem.SoulGemName.ToString()));
                Assert.AreEqual(before + gemData.StatValues[0], player.Stat.FindValue(gemData.Stats[0]), 0.0001f);
                Engine.RunFor(1.5f);
            }
        }

        /// <summary> A currency reward box in the Gallatin forest, opened by the player, drops gold and magic stones. </summary>
        [Test]
        public void CurrencyRewardBoxDropsCurrency()
        {
            VProfile profile = GameScene.StartGame(CharacterNames.MagicSwordman);
            profile.Stage.CurrentAreaName = AreaNames.GallatinForest;
            PlayerCharacter player = BuildField();
            ItemsScene.BuildRewardBoxPrefab();
            ItemsScene.BuildDropPrefab<DropCurrency>("DropCurrency", mover: true);
            RewardBox box = ResourcesManager.SpawnRewardBox(RewardTypes.Currency, player.transform.position + Vector3.right);
            Engine.RunFor(1.1f);

            Interact(box);
            Engine.Frames(5);

            Assert.Greater(profile.Currency.Find(CurrencyNames.Gold), 0);
            Assert.Greater(profile.Currency.Find(CurrencyNames.MagicStone), 0);
        }

        /// <summary> The HUD, a floor and the swordman's player on it. </summary>
        private static PlayerCharacter BuildField()
        {
            ItemsScene.BuildHUD();
            GameScene.BuildFloor(-5f, 5f);
            return ItemsScene.BuildPlayer(CharacterNames.MagicSwordman);
        }

        /// <summary> What the player's interaction does with the nearest object. </summary>
        private static void Interact(InteractionObject interaction)
        {
            Assert.IsTrue(interaction.TryOperate());
            interaction.Operate();
        }
    }
}
