using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Resource;
using UnityEngine;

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
    }
}
