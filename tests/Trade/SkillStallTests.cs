using System.Collections.Generic;
using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P13: a skill bought at the skill stall is learned and costs its price once; the skill, relic
    /// and prayer stalls stock when their NPC is selected and restock when he is asked to; each
    /// class finds skills and a runeword of his own.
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

            // Three prayers; the reroll draws the deck's three others and locks him. The one taken
            // adds to its synergy.
            WalkTo(player, 30f);
            Assert.AreEqual(3, prayers.GetComponentsInChildren<PrayerObject>().Length);
            Interact();
            PrayerObject[] stands = prayers.GetComponentsInChildren<PrayerObject>();
            Assert.AreEqual(3, stands.Length);
            Assert.IsTrue(prayers.RerollNPC.IsLocked);
            Assert.IsTrue(stands[0].TryOperate());
            stands[0].Operate();
            PrayersNames taken = System.Array.Find((PrayersNames[])System.Enum.GetValues(typeof(PrayersNames)),
                name => name != PrayersNames.None && Profile.Inventory.FindItem(name.ToString().ConvertTo<ItemNames>()) != null);
            Assert.AreEqual(1, Character.Relic.GetSynergyCount(JsonDataManager.FindPrayersDataClone(taken).Synergy));
        }

        /// <summary>
        /// Each playable class as a new profile starts him: the skill stall offers skills of his own,
        /// and the Book of Runes lists a runeword of his class for the kind of weapon he holds.
        /// </summary>
        [TestCase(CharacterNames.MagicSwordman)]
        [TestCase(CharacterNames.Berserker)]
        public void EachClass_FindsHisSkillsAtTheStall_AndARunewordForHisWeapon(CharacterNames characterName)
        {
            StartProfile(characterName, mainScene: true);
            WorldScene.BuildCameraRig();
            GameScene.BuildFloor(-5f, 20f);
            PlayerCharacter player = ItemsScene.BuildPlayer(characterName);
            BuildPrefab<SellingSkill>("SellingSkill");
            BuildStall<SellingSkillGroup>(new GameObject("Stage"), InteractionObjectUseTypes.RerollSkill, 10f);
            WalkTo(player, 10f);
            for (int i = 0; i < 2; i++)
            {
                CollectionAssert.Contains(JsonDataManager.FindSkillDataClone(Character.ItemCandidates.FindSellingSkill(i)).Owners, characterName);
            }

            // The book's rows as its prefab holds them.
            GameObject prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
            UIRunewordElement row = AddChild<UIRunewordElement>(prefabs.transform, "UIRunewordElement");
            row.NumberText = AddChild<TMPro.TextMeshProUGUI>(row, "Number Text");
            row.NameText = AddChild<UILocalizedText>(row, "Name Text");
            row.CraftableIcon = AddChild<UnityEngine.UI.Image>(row, "Craftable Icon");
            Engine.RegisterPrefab(PathManager.FindPrefabPath(row.name), row.gameObject);
            UIBookOfRunesScroll book = new GameObject("Scroll").AddComponent<UIBookOfRunesScroll>();
            book.Content = AddChild<RectTransform>(book, "Viewport/Content");
            book.SpawnLegendaryElement();

            ItemData weapon = JsonDataManager.FindItemDataClone(Profile.Inventory.FindEquiped(characterName, EquipmentSlotTypes.Weapons).Name);
            CharacterClasses characterClass = JsonDataManager.FindCharacterDataClone(characterName).Class;
            Assert.IsTrue(System.Array.Exists(book.Content.GetComponentsInChildren<UIRunewordElement>(), element =>
            {
                RunewordData runeword = JsonDataManager.FindRunewordData(element.Name);
                return runeword.UseableClass == characterClass && runeword.SubCategory == weapon.SubCategory;
            }));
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
