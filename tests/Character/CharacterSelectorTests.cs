/*
 * Tests that a character class station, once operated, switches the profile's selected character,
 * saves it, and sends the change event only after the fade. Each test starts from a new profile
 * whose current class is the MagicSwordman, with a UIManager in the scene and a listener
 * collecting every character-changed event into a list. Stations are built with short fades so
 * that a run of about 0.7 s passes the fade-out and a second one passes the fade-in.
 */
using System.Collections.Generic;
using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P4: a class station switches the profile's character, saves it, and announces the change
    /// once the screen is black.
    /// </summary>
    public class CharacterSelectorTests : GameTest
    {
        private VProfile _profile;
        /// <summary>
        /// Filled by OnCharacterChanged in the order the events arrive, so the tests can check both
        /// how many changes were announced and which ones.
        /// </summary>
        private readonly List<CharacterNames> _changes = new List<CharacterNames>();

        [SetUp]
        public void StartAsMagicSwordman()
        {
            _profile = GameScene.NewProfile();

            new GameObject("UIManager").AddComponent<UIManager>();

            _changes.Clear();
            // Each registration here is paired with the Unregister in TearDown, so no handler from
            // an earlier test adds to this list.
            GlobalEvent<CharacterNames>.Register(GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED, OnCharacterChanged);
        }

        [TearDown]
        public void StopListening()
        {
            GlobalEvent<CharacterNames>.Unregister(GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED, OnCharacterChanged);
        }

        private void OnCharacterChanged(CharacterNames characterName)
        {
            _changes.Add(characterName);
        }

        /// <summary> A station as the stage holds it: locked on start when DetermineLock says so. </summary>
        private static CharacterSelector BuildStation(CharacterNames characterName, QuestNames conditionQuest = QuestNames.None)
        {
            CharacterSelector selector = new GameObject(characterName + " Selector").AddComponent<CharacterSelector>();
            selector.CharacterName = characterName;
            selector.ConditionQuestName = conditionQuest;
            // With this set, Initialization decides whether the station starts locked.
            selector.UseLockOnStart = true;
            selector.FadeDuration = 0.5f;
            selector.FadeInDelayTime = 0.1f;
            selector.FadeOutDelayTime = 0.1f;
            selector.Initialization();
            return selector;
        }

        [Test]
        public void Operate_AddsSelectsAndSavesTheClass_ThenSendsCharacterChanged()
        {
            CharacterSelector selector = BuildStation(CharacterNames.Berserker);

            Assert.IsTrue(selector.TryOperate());
            selector.Operate();

            Assert.AreEqual(CharacterNames.Berserker, GameApp.GetSelectedCharacter().Name);
            Assert.AreEqual(CharacterClasses.Berserker, _profile.GetCurrentCharacterClass());
            // The new profile holds only the MagicSwordman, so adding the Berserker makes two
            // characters.
            Assert.AreEqual(2, _profile.Characters.Count);
            Assert.AreEqual(ItemNames.TwoHandedSword1,
                _profile.Inventory.FindEquiped(CharacterNames.Berserker, EquipmentSlotTypes.Weapons).Name);
            Assert.IsTrue(Singleton<GameSetting>.Instance.Input.IsBlockCharacterInput);
            // Nothing is announced yet: the event waits for the screen to go black.
            Assert.AreEqual(0, _changes.Count);

            // Reading slot 0 back from saved data shows that Operate wrote the switch out, not
            // only changed the profile in memory.
            VProfile saved = GameData.Load().FindProfile(0);
            Assert.AreEqual(CharacterNames.Berserker, saved.GetSelectedCharacter().Name);
            Assert.AreEqual(CharacterClasses.Berserker, saved.GetSelectedCharacter().Class);

            // 0.7 s is past the 0.1 s fade-out delay plus the 0.5 s fade, so the event has fired,
            // but input is still blocked.
            Engine.RunFor(0.7f);
            CollectionAssert.AreEqual(new[] { CharacterNames.Berserker }, _changes);
            Assert.IsTrue(selector.IsLocked);

            // The second 0.7 s covers the fade-in as well, and character input is unblocked again.
            Engine.RunFor(0.7f);
            Assert.IsFalse(Singleton<GameSetting>.Instance.Input.IsBlockCharacterInput);
        }

        [Test]
        public void Station_IsLocked_ForTheCurrentClassOrAnUnfinishedQuest_AndReopensOnAnotherSwitch()
        {
            CharacterSelector magicSwordman = BuildStation(CharacterNames.MagicSwordman);
            CharacterSelector questBerserker = BuildStation(CharacterNames.Berserker, QuestNames.PriestOfLu);
            CharacterSelector berserker = BuildStation(CharacterNames.Berserker);

            // Locked because MagicSwordman is already the current class. The quest station is
            // locked because PriestOfLu is unfinished in a new profile.
            Assert.IsFalse(magicSwordman.TryOperate());
            Assert.IsFalse(questBerserker.TryOperate());

            berserker.Operate();
            Engine.RunFor(1.5f);

            // After the switch, the locks are worked out again: the Berserker station is now the
            // current class, the MagicSwordman station reopens, and the quest condition still
            // holds.
            Assert.IsTrue(berserker.IsLocked);
            Assert.IsFalse(magicSwordman.IsLocked);
            Assert.IsTrue(questBerserker.IsLocked);
            Assert.IsTrue(magicSwordman.TryOperate());
        }
    }
}
