using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P16: relics taken fill the slots and add their base stats; two Vulnerability relics complete
    /// the synergy's first step and teach its skill; with nine slots full a new relic is refused
    /// and the change popup's swap replaces one.
    /// </summary>
    public class RelicTests : TradeTest
    {
        [Test]
        public void TakeRelics_SecondCompletesSynergy_FullSlotsAskForSwap()
        {
            StartProfile();
            PlayerCharacter player = SpawnPlayer();
            float strength = player.Stat.FindValue(StatNames.Strength);
            RelicCollectionManager relics = Singleton<RelicCollectionManager>.Instance;

            Assert.IsTrue(relics.TryTakeRelic(RelicNames.AsceticsVow));
            Assert.AreEqual(RelicNames.AsceticsVow, Character.Relic.MyRelics[0].Name);
            Assert.AreEqual(strength + 5f, player.Stat.FindValue(StatNames.Strength), 0.001f, "its base stat");
            Assert.AreEqual(1, Character.Relic.GetSynergyCount(RelicSynergyNames.Vulnerability));
            Assert.IsFalse(Character.Skill.Contains(SkillNames.VulnerabilityBaseSkillToVulnerable));

            Assert.IsTrue(relics.TryTakeRelic(RelicNames.DwarfKingsWhetstone));
            Assert.AreEqual(2, Character.Relic.GetSynergyCount(RelicSynergyNames.Vulnerability));
            Assert.IsTrue(Character.Skill.Contains(SkillNames.VulnerabilityBaseSkillToVulnerable));
            Assert.IsFalse(Character.Skill.Contains(SkillNames.VulnerabilityDamageAmplification));
            Assert.IsFalse(relics.TryTakeRelic(RelicNames.AsceticsVow), "the same relic twice");

            RelicNames[] fillers =
            {
                RelicNames.WyvernsWingLeather, RelicNames.ShadowBladeFragment, RelicNames.SpectorsHand,
                RelicNames.AmplifyingGrimoire, RelicNames.FerociousFlames, RelicNames.FrigidCrystals,
                RelicNames.PunishersLightningShards,
            };
            foreach (RelicNames filler in fillers)
            {
                Assert.IsTrue(relics.TryTakeRelic(filler));
            }

            Assert.AreEqual(-1, Character.Relic.GetDropableCharacterRelicSlotIndex());
            Assert.IsFalse(relics.TryTakeRelic(RelicNames.ChaliceOfSilence));
            Assert.IsNull(Character.Relic.Find(RelicNames.ChaliceOfSilence));

            // The change popup previews the new relic; the chosen slot swaps it in.
            Character.Relic.SetPreview(RelicNames.ChaliceOfSilence);
            VRelic whetstone = Character.Relic.Find(RelicNames.DwarfKingsWhetstone);
            relics.SwapRelic(whetstone, Character.Relic.PreviewRelicName);

            Assert.AreEqual(RelicNames.ChaliceOfSilence, Character.Relic.MyRelics[1].Name);
            Assert.IsNull(Character.Relic.Find(RelicNames.DwarfKingsWhetstone));
            Assert.AreEqual(1, Character.Relic.GetSynergyCount(RelicSynergyNames.Vulnerability));
            Assert.IsFalse(Character.Skill.Contains(SkillNames.VulnerabilityBaseSkillToVulnerable));
        }

        /// <summary>
        /// A Relic reward box spawned after the main scene entered, opened by the player, offers
        /// three relics from the pool that the scene filled.
        /// </summary>
        [Test]
        public void RelicRewardBoxInTheMainScene_OffersThreeRelics()
        {
            StartProfile(mainScene: true);
            GameScene.BuildFloor(-5f, 5f);
            PlayerCharacter player = ItemsScene.BuildPlayer(Character.Name);
            ItemsScene.BuildRewardBoxPrefab();
            BuildPrefab<RewardBoxRelic>("RewardBoxRelic");
            RewardBox box = ResourcesManager.SpawnRewardBox(RewardTypes.Relic, player.transform.position + Vector3.right);
            Engine.RunFor(1.1f);

            Assert.IsTrue(box.TryOperate());
            box.Operate();
            Engine.RunFor(0.5f);

            RewardBoxRelic[] offered = box.GetComponentsInChildren<RewardBoxRelic>();
            Assert.AreEqual(3, offered.Length);
            CollectionAssert.AllItemsAreUnique(System.Array.ConvertAll(offered, relic => relic.RelicName));
            CollectionAssert.DoesNotContain(System.Array.ConvertAll(offered, relic => relic.RelicName), RelicNames.None);
        }

        /// <summary>
        /// A relic that a drop spawner picked and dropped, once the player picks it up, does not go
        /// back to the pool: no later pick of its grade (or any other) gives it again.
        /// </summary>
        [Test]
        public void RelicPickedUpFromTheGround_NeverDropsAgain()
        {
            StartProfile(mainScene: true);
            GameScene.BuildFloor(-5f, 5f);
            PlayerCharacter player = ItemsScene.BuildPlayer(Character.Name);
            ItemsScene.BuildDropPrefab<DropRelic>("DropRelic");
            RelicNames dropped = VItemGenerator.PickRelicItem(GradeNames.Rare);
            ResourcesManager.SpawnDropRelic(dropped, player.transform.position + Vector3.right * 0.5f);
            Engine.Frames(2);

            ReInput.players.GetPlayer(0).PressButton("Interact");
            Engine.Frames(2);
            Assert.IsNotNull(Character.Relic.Find(dropped), "picked up");

            RelicCollectionManager relics = Singleton<RelicCollectionManager>.Instance;
            // Draws the pool dry; each pick leaves it, and an empty pool gives None.
            for (RelicNames next = relics.PickDroppable(GradeNames.Rare); next != RelicNames.None;
                next = relics.PickDroppable(GradeNames.Rare))
            {
                Assert.AreNotEqual(dropped, next, "an owned relic drops again");
            }
        }

        /// <summary>
        /// Selling a relic that lies on the ground does not settle an opened Relic reward box: the
        /// player still takes the relic picked from it.
        /// </summary>
        [Test]
        public void SellingAnotherDroppedRelic_LeavesTheRewardBoxPickable()
        {
            StartProfile(mainScene: true);
            // The HUD's minimap, which the box's relics hide and show again.
            GameScene.Child(UIManager.Instance.GetCanvas(CanvasOrderNames.HUD).gameObject, "Minimap").AddComponent<UIMinimap>();
            UIManager.Instance.AutoGetComponents();
            GameScene.BuildFloor(-5f, 5f);
            PlayerCharacter player = ItemsScene.BuildPlayer(Character.Name);
            ItemsScene.BuildRewardBoxPrefab();
            BuildPrefab<RewardBoxRelic>("RewardBoxRelic");
            // The drop relic prefab with the point its sale's gold text floats from.
            DropRelic dropPrefab = ItemsScene.BuildDropPrefab<DropRelic>("DropRelic");
            dropPrefab.UIFloatyPoint = GameScene.Child(GameScene.Child(dropPrefab.gameObject, "#Point"), "UIFloatyPoint").transform;
            RewardBox box = ResourcesManager.SpawnRewardBox(RewardTypes.Relic, player.transform.position + Vector3.right);
            Engine.RunFor(1.1f);
            Assert.IsTrue(box.TryOperate());
            box.Operate();
            Engine.RunFor(0.6f);

            DropRelic drop = ResourcesManager.SpawnDropRelic(VItemGenerator.PickRelicItem(GradeNames.Normal), player.transform.position + Vector3.left * 3f);
            Engine.Frames(2);
            Assert.IsTrue(drop.TryOperate());
            drop.OrderOperate();
            Engine.Frames(2);

            RewardBoxRelic picked = box.GetComponentsInChildren<RewardBoxRelic>()[0];
            Assert.IsTrue(picked.TryOperate());
            picked.Operate();
            Engine.Frames(2);
            Assert.IsNotNull(Character.Relic.Find(picked.RelicName), "the box's relic is the player's");
        }

        /// <summary>
        /// The in-game relic details, reused from the pool for the next relic shown, show only that
        /// relic's synergies: one with none keeps no icon of the relic before it.
        /// </summary>
        [Test]
        public void RelicDetailsShowOnlyTheShownRelicsSynergies()
        {
            StartProfile();
            UIIngameRelicDetails details = BuildRelicDetails();

            details.Setup(RelicNames.AsceticsVow);
            Assert.IsTrue(details.Synergies[0].gameObject.activeSelf, "Vulnerability");
            Assert.IsFalse(details.Synergies[1].gameObject.activeSelf);

            details.Setup(RelicNames.WyvernsWingLeather);
            Assert.IsFalse(details.Synergies[0].gameObject.activeSelf);
            Assert.IsFalse(details.Synergies[1].gameObject.activeSelf);
        }

        /// <summary>
        /// The relic details prefab: its texts, shortcut row, state effect list and two synergy
        /// icons under "Rect", faded through its canvas group and following the relic it describes.
        /// </summary>
        private static UIIngameRelicDetails BuildRelicDetails()
        {
            GameObject root = new GameObject("UIIngameRelicDetails");
            root.SetActive(false);
            root.AddComponent<CanvasGroup>();
            root.AddComponent<XCanvasGroup>().AutoGetComponents();
            root.AddComponent<UIFollowObject>();
            UIIngameRelicDetails details = root.AddComponent<UIIngameRelicDetails>();
            AddChild<RectTransform>(details, "Rect");
            AddChild<UILocalizedText>(details, "Rect/Name Text");
            AddChild<UILocalizedText>(details, "Rect/Grade and SubCategorie Text");
            AddChild<UILocalizedText>(details, "Rect/SubDescription Text");
            AddChild<UIShortcutElement>(details, "Rect/#Shortcuts/Shortcut");
            AddChild<UIStateEffectDetailsLayout>(details, "Rect/State Effect Details");
            for (int i = 1; i <= 2; i++)
            {
                AddChild<Image>(details, "Rect/Synergy " + i).gameObject.AddComponent<UIRelicItemDetailsSynergy>().AutoGetComponents();
            }
            root.SetActive(true);
            details.AutoGetComponents();
            Engine.Frame();
            return details;
        }
    }
}
