using NUnit.Framework;
using ObmeRix.Data;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P17: a taken essence teaches its skill and the rest of its set goes; a soul gem taken twice
    /// is level 2 and adds its stat twice; a prayer and one relic complete their synergy.
    /// </summary>
    public class EssenceSoulGemPrayerTests : TradeTest
    {
        [Test]
        public void TakeEssence_OthersVanish_SoulGemLevelsUp_PrayerAppliesSynergy()
        {
            StartProfile();
            PlayerCharacter player = SpawnPlayer();

            // Essences: the camp's group picks one essence per pedestal; the pedestals are linked.
            EssenceObjectGroup group = new GameObject("EssenceGroup").AddComponent<EssenceObjectGroup>();
            EssenceObject[] essences = new EssenceObject[3];
            for (int i = 0; i < essences.Length; i++)
            {
                essences[i] = BuildInteractionObject<EssenceObject>("Essence" + i, group.transform);
            }
            for (int i = 0; i < essences.Length; i++)
            {
                essences[i].LinkedEssenceOfSpirits = new[] { essences[(i + 1) % 3], essences[(i + 2) % 3] };
                essences[i].Initialization();
            }
            group.AutoGetComponents();
            Engine.Frames(2);

            EssenceNames taken = Character.ItemCandidates.FindEssenceInCamp(0);
            Assert.AreNotEqual(EssenceNames.None, taken);
            Assert.IsTrue(essences[0].TryOperate());
            essences[0].Operate();

            Assert.IsTrue(Character.Essence.Contains(taken));
            Assert.IsTrue(Character.Skill.Contains((SkillNames)System.Enum.Parse(typeof(SkillNames), taken.ToString())));
            Assert.IsFalse(essences[1].IsActive);
            Assert.IsFalse(essences[2].TryOperate());
            Assert.IsFalse(Character.ItemCandidates.ContainsEssencesInCamp());

            // Soul gems: the first is taken into the bag, the second raises its level.
            float strength = player.Stat.FindValue(StatNames.Strength);
            for (int i = 0; i < 2; i++)
            {
                RewardSoulGem gem = BuildInteractionObject<RewardSoulGem>("RewardSoulGem" + i);
                gem.Initialization();
                gem.Setup(i, SoulGemNames.StrengthSoulGem);
                Engine.RunFor(1.3f);
                Assert.IsTrue(gem.TryOperate());
                gem.Operate();
            }

            Assert.AreEqual(2, Profile.Inventory.FindItem(ItemNames.StrengthSoulGem).Level);
            Assert.AreEqual(2, Character.SoulGem.FindCount(SoulGemNames.StrengthSoulGem.ToString()));
            Assert.AreEqual(strength + 10f, player.Stat.FindValue(StatNames.Strength), 0.001f);

            // Prayer: one Vulnerability relic plus the prayer reach the synergy's first step.
            Assert.IsTrue(Singleton<RelicCollectionManager>.Instance.TryTakeRelic(RelicNames.AsceticsVow));
            Assert.IsFalse(Character.Skill.Contains(SkillNames.VulnerabilityBaseSkillToVulnerable));
            PrayerObject prayer = BuildInteractionObject<PrayerObject>("Prayer");
            prayer.Initialization();
            prayer.Setup(JsonDataManager.FindPrayersDataClone(PrayersNames.PrayersOfVulnerability));
            Assert.IsTrue(prayer.TryOperate());
            prayer.Operate();

            Assert.IsNotNull(Profile.Inventory.FindItem(ItemNames.PrayersOfVulnerability));
            Assert.AreEqual(2, Character.Relic.GetSynergyCount(RelicSynergyNames.Vulnerability));
            Assert.IsTrue(Character.Skill.Contains(SkillNames.VulnerabilityBaseSkillToVulnerable));
        }
    }
}
