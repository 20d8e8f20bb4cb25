/*
 * Checks that profile and character data written to the save file come back after a simulated
 * restart. Reboot resets the engine and creates a new app, which reads the file the earlier app
 * wrote. Each test saves through SaveGameData, may edit the saved JSON, then reboots and checks
 * what was restored.
 */
using System.IO;
using NUnit.Framework;
using Newtonsoft.Json.Linq;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P3: a save slot lives in the save file; a second run of the program reads it back.
    /// </summary>
    public class SaveSlotTests : GameTest
    {
        /// <summary>
        /// A second run: a new app boots and reads the save file the first one wrote.
        /// </summary>
        private static GameData Reboot()
        {
            Engine.Reset();
            GameApp.Create();
            return GameApp.Instance.data;
        }

        [Test]
        public void ProfileIsCreatedSavedReadBackAndDeleted()
        {
            GameData data = GameApp.Instance.data;
            Assert.IsNull(data.FindProfile(1));

            VProfile profile = data.CreateProfile(1);
            Assert.IsTrue(data.SelectProfile(1));
            profile.UnlockMaxDifficulty(DifficultyLevels.Nightmare);
            Assert.IsTrue(profile.TrySetDifficulty(DifficultyLevels.Nightmare));
            // Deleting first means the Exists check proves that this save wrote the file.
            File.Delete(GameData.SaveFilePath);
            GameApp.Instance.SaveGameData();
            Assert.IsTrue(File.Exists(GameData.SaveFilePath));

            data = Reboot();
            profile = GameApp.GetSelectedProfile();
            Assert.AreEqual(1, data.SelectedProfileIndex);
            Assert.AreEqual(1, profile.SlotIndex);
            Assert.AreEqual(DifficultyLevels.Nightmare, profile.Difficulty);
            Assert.AreEqual(DifficultyLevels.Nightmare, profile.MaxDifficulty);
            // A non-default time shows the save stamped the statistics and the stamp was read
            // back.
            Assert.AreNotEqual(default(System.DateTime), profile.Statistics.LastSaveTime);

            // No save call follows, so the checks after the reboot pass only if deleting the
            // profile updates the save file itself.
            data.DeleteProfile(1);
            data = Reboot();
            Assert.IsNull(data.FindProfile(1));
            Assert.IsNull(GameApp.GetSelectedProfile());
        }

        [Test]
        public void ASaveMissingACharactersSkillsGivesTheCharacterItsOwnFreeSkills()
        {
            GameScene.NewProfile(CharacterNames.MagicSwordman);
            // Counted before saving: the free skills a new character of this kind starts with.
            int freeSkills = GameApp.GetSelectedCharacter().Skill.Skills.Count;
            GameApp.Instance.SaveGameData();
            JObject save = JObject.Parse(File.ReadAllText(GameData.SaveFilePath));
            // Recursive descent finds every element of any Characters array at any depth; dropping
            // each Skill key gives a save without skills.
            foreach (JObject character in save.SelectTokens("$..Characters[*]"))
            {
                character.Remove("Skill");
            }
            File.WriteAllText(GameData.SaveFilePath, save.ToString());

            Reboot();

            Assert.AreEqual(CharacterNames.MagicSwordman, GameApp.GetSelectedCharacter().Name);
            Assert.AreEqual(freeSkills, GameApp.GetSelectedCharacter().Skill.Skills.Count);
        }
    }
}
