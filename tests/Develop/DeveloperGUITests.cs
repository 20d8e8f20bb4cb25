/*
 * Drives the developer GUI with simulated F1 presses and clicks on its labelled controls, then
 * checks the profile, settings and saved data those controls change. Each DevelopScene.Click
 * queues a label and runs one frame, so it lands only while the panel is shown and the tab holding
 * that control is open; the clicks therefore follow the tab order. The first test adds the panel
 * by hand to show that its Awake hides it, while the second opens it directly with Switch(true)
 * after building the UI root.
 */
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using ObmeRix.Stage;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// D1: F1 shows and hides the developer GUI; the buttons of its tabs change the game through
    /// the game's own classes.
    /// </summary>
    public class DeveloperGUITests : GameTest
    {
        /// <summary>
        /// F1 is read only while the panel's object is active, and every button below acts on the
        /// profile's selected character.
        /// </summary>
        [Test]
        public void F1TogglesThePanelAndPlayerLevelButtonLevelsUp()
        {
            VProfile profile = GameScene.StartGame();
            DeveloperGUI gui = new GameObject("DeveloperGUI").AddComponent<DeveloperGUI>();
            Input.PressKey(KeyCode.F1);
            Engine.Frames(2);
            Assert.IsFalse(gui.gameObject.activeSelf, "hidden by its own Awake");
            Assert.IsFalse(gui.IsShow, "a hidden panel reads no key");

            // A developer switches the object back on in the editor.
            gui.gameObject.SetActive(true);
            Input.PressKey(KeyCode.F1);
            Engine.Frames(2);
            Assert.IsTrue(gui.IsShow);

            DevelopScene.Click("PLAYER CHARACTER");
            DevelopScene.Click("Level");
            DevelopScene.Click("Level 1 Up");
            Assert.AreEqual(2, profile.GetSelectedCharacter().Level);

            // The skill category and class buttons show their names, so each can be told apart.
            DevelopScene.Click("Skill");
            DevelopScene.Click("Learn all character skills");
            DevelopScene.Click("Core");
            // After all skills are learned, the Core button gives Orb of Fire an action but leaves
            // Sword of Fire unbound.
            Assert.AreNotEqual(ActionNames.None, profile.GetSelectedCharacter().Skill.Find(SkillNames.OrbOfFire).ActionName);
            Assert.AreEqual(ActionNames.None, profile.GetSelectedCharacter().Skill.Find(SkillNames.SwordOfFire).ActionName);
            DevelopScene.Click("Class");
            DevelopScene.Click("Berserker");
            Assert.AreEqual(CharacterNames.Berserker, profile.GetSelectedCharacter().Name);

            Input.PressKey(KeyCode.F1);
            Engine.Frames(2);
            Assert.IsFalse(gui.IsShow);
            // The Berserker switch selected a character at level 1, so a click that landed here
            // would read 2.
            DevelopScene.Click("Level 1 Up");
            Assert.AreEqual(1, profile.GetSelectedCharacter().Level, "a hidden window draws no button");
        }

        /// <summary>
        /// Each tab is opened before its buttons, because a click only reaches controls the open
        /// tab draws.
        /// </summary>
        [Test]
        public void TabButtonsGiveItemUnlockDifficultyMoveStageAndCreateProfile()
        {
            VProfile profile = GameScene.StartGame();
            GameScene.BuildUI();
            DeveloperGUI gui = DevelopScene.AddDeveloperGUI();
            gui.Switch(true);

            DevelopScene.Click("ITEM");
            // The label comes from JsonDataManager, so it matches the localized text the panel
            // draws; the same label on the Etc page gives a different item.
            DevelopScene.Click(JsonDataManager.FindStringClone("Acquire"));
            Assert.IsTrue(profile.Inventory.Contains(ItemNames.OneHandedSword1));
            DevelopScene.Click("Ruby Key +1");
            Assert.AreEqual(1, profile.Currency.Find(CurrencyNames.RubyKey));
            DevelopScene.Click("Etc");
            DevelopScene.Click(JsonDataManager.FindStringClone("Acquire"));
            Assert.IsTrue(profile.Inventory.Contains(ItemNames.BlackFalconMercenariesMark));

            DevelopScene.Click("STAGE");
            DevelopScene.Click("Nightmare");
            Assert.AreEqual(DifficultyLevels.Nightmare, profile.MaxDifficulty);

            // The area grid maps its index to the area by enum order, so every area before Gallatin
            // Forest needs its asset.
            DevelopScene.Click("Gallatin Forest");
            DevelopScene.Click("Gallatin Forest B-2");
            DevelopScene.Click("Move");
            Assert.AreEqual(StageNames.GallatinForest2, profile.Stage.CurrentStageName);
            Assert.AreEqual(AreaNames.GallatinForest, profile.Stage.CurrentAreaName);

            DevelopScene.Click("OPTION");
            GameVideo video = Singleton<GameSetting>.Instance.Video;
            bool vsync = video.UseVSync;
            DevelopScene.Click("Video");
            DevelopScene.Click("VSync");
            Assert.AreNotEqual(vsync, video.UseVSync);
            // The second click toggles VSync back to the value read before, since GameSetting is a
            // shared singleton.
            DevelopScene.Click("VSync");
            DevelopScene.Click("GameData");
            DevelopScene.Click("생성");
            // Slot 0 already holds the profile from StartGame, so the created profile goes to slot
            // 1 and is selected.
            Assert.AreEqual(1, GameApp.Instance.data.SelectedProfileIndex);
            DevelopScene.Click("현재 프로필 저장");
            // Loading the stored data shows that the save kept the selection and both profiles.
            GameData saved = GameData.Load();
            Assert.AreEqual(1, saved.SelectedProfileIndex);
            Assert.IsNotNull(saved.FindProfile(0));
            Assert.IsNotNull(saved.FindProfile(1));
        }
    }
}
