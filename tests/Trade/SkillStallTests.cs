using System.Collections.Generic;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P13: a skill bought at the skill stall is learned and costs its price once; the skill, relic
    /// and prayer stalls stock when their NPC is selected and restock when he is asked to.
    /// </summary>
    public class SkillStallTests : TradeTest
    {
        [Test]
        public void BuySkill_ChargesThePriceOnce()
        {
            StartProfile();
            SpawnPlayer();
            Profile.Currency.Add(CurrencyNames.Gold, 250);
            SellingSkill stall = BuildInteractionObject<SellingSkill>("SellingSkill");
            stall.Initialization();
            stall.Setup(null, SkillNames.OrbOfFire);
            Assert.AreEqual(100, stall.Price);

            Assert.IsTrue(stall.TryOperate());
            stall.Operate();

            Assert.AreEqual(150, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.IsTrue(Character.Skill.Contains(SkillNames.OrbOfFire));
        }

        /// <summary>
        /// Two skills bought at the stall, then the censer of oblivion: it costs 500, gives back
        /// half of what the levels cost, and neither bought skill stays learned.
        /// </summary>
        [Test]
        public void CenserOfOblivion_ForgetsTheBoughtSkills()
        {
            StartProfile();
            SpawnPlayer();
            Profile.Currency.Add(CurrencyNames.Gold, 1300);
            SellingSkill stall = BuildInteractionObject<SellingSkill>("SellingSkill");
            stall.Initialization();
            foreach (SkillNames skillName in new[] { SkillNames.SwordOfFire, SkillNames.SwordOfFire, SkillNames.OrbOfFire })
            {
                stall.Setup(null, skillName);
                Assert.IsTrue(stall.TryOperate());
                stall.Operate();
            }
            CenserOfOblivion censer = BuildInteractionObject<CenserOfOblivion>("CenserOfOblivion");
            censer.Initialization();

            Assert.IsTrue(censer.TryOperate());
            censer.Operate();

            Assert.AreEqual(1000 - 500 + 150, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.IsFalse(Character.Skill.Contains(SkillNames.SwordOfFire));
            Assert.IsFalse(Character.Skill.Contains(SkillNames.OrbOfFire));
            Assert.AreEqual(0, Character.Skill.ExchangePaidSkills());
        }

        /// <summary>
        /// In the main scene, each stall under the NPC whose row rerolls it: walking up to him stocks
        /// it, Interact beside him charges his price and restocks it.
        /// </summary>
        [Test]
        public void StallNPCs_StockOnSelect_RerollForTheirPrice()
        {
            StartProfile(mainScene: true);
            Profile.Currency.Add(CurrencyNames.Gold, 100);
            WorldScene.BuildCameraRig();
            GameScene.BuildFloor(-5f, 40f);
            PlayerCharacter player = ItemsScene.BuildPlayer(Character.Name);
            GameObject stage = new GameObject("Stage");
            BuildPrefab<SellingSkill>("SellingSkill");
            BuildPrefab<SellingRelic>("SellingRelic");
            BuildPrefab<PrayerObject>("PrayerObject");
            BuildStall<SellingSkillGroup>(stage, InteractionObjectUseTypes.RerollSkill, 10f);
            BuildStall<SellingRelicGroup>(stage, InteractionObjectUseTypes.RerollRelic, 20f);
            SellingPrayerGroup prayers = BuildStall<SellingPrayerGroup>(stage, InteractionObjectUseTypes.RerollPrayer, 30f);

            // The character's two sellable skills; the third point stays locked.
            WalkTo(player, 10f);
            List<SkillNames> skills = new List<SkillNames> { Character.ItemCandidates.FindSellingSkill(0), Character.ItemCandidates.FindSellingSkill(1) };
            CollectionAssert.AreEquivalent(new[] { SkillNames.SwordOfFire, SkillNames.OrbOfFire }, skills);
            Assert.AreEqual(SkillNames.None, Character.ItemCandidates.FindSellingSkill(2));
            Interact();
            Assert.AreEqual(95, Profile.Currency.Find(CurrencyNames.Gold));
            Assert.AreEqual(1, Character.ItemCandidates.GetRerollCount(InteractionObjectUseTypes.RerollSkill));

            // Three relics from the pool that the scene filled; the reroll offers three others.
            WalkTo(player, 20f);
            RelicNames[] relics = new RelicNames[3];
            for (int i = 0; i < 3; i++)
            {
                relics[i] = Character.ItemCandidates.FindSellingRelic(i);
                Assert.AreNotEqual(RelicNames.None, relics[i]);
            }
            Interact();
            Assert.AreEqual(90, Profile.Currency.Find(CurrencyNames.Gold));
            for (int i = 0; i < 3; i++)
            {
                CollectionAssert.DoesNotContain(relics, Character.ItemCandidates.FindSellingRelic(i));
            }

            // The one prayer's stand; the reroll draws again from the emptied deck and locks him.
            WalkTo(player, 30f);
            Assert.AreEqual(1, prayers.GetComponentsInChildren<PrayerObject>().Length);
            Interact();
            Assert.AreEqual(0, prayers.GetComponentsInChildren<PrayerObject>().Length);
            Assert.IsTrue(prayers.RerollNPC.IsLocked);
        }

        /// <summary>
        /// The NPC whose row rerolls the given use type, at x on the stage, with his stall as the
        /// stage prefab holds it: on a child of his, stocked when he is selected, three points as
        /// its children; initialized as the stage does.
        /// </summary>
        private static T BuildStall<T>(GameObject stage, InteractionObjectUseTypes useType, float x) where T : SellingItemGroup
        {
            NPC npc = WorldScene.BuildNpc(stage, JsonDataManager.FindNPCNameByUseType(useType), x);
            GameObject stall = GameScene.Child(npc.gameObject, "Stall");
            stall.SetActive(false);
            for (int i = 0; i < 3; i++)
            {
                GameScene.Child(stall, "Point " + i);
            }
            T group = stall.AddComponent<T>();
            group.InitializeOnNPCSelected = true;
            group.AutoGetComponents();
            stall.SetActive(true);
            npc.SellingItemGroup = group;
            npc.Initialization();
            return group;
        }

        private static void WalkTo(PlayerCharacter player, float npcX)
        {
            player.transform.position = new Vector3(npcX - 1f, 0f, 0f);
            Engine.RunFor(0.5f);
        }

        private static void Interact()
        {
            ReInput.players.GetPlayer(0).PressButton("Interact");
            Engine.RunFor(0.5f);
        }
    }
}
