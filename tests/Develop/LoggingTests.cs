using System;
using System.Collections.Generic;
using System.IO;
using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Setting;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// D5: the log prints a tagged message only when its tag (the LogSetting asset) and its level
    /// are on; warnings and errors also go to the log file beside the program; the developer
    /// damage meter counts the player's damage per skill.
    /// </summary>
    public class LoggingTests : GameTest
    {
        private readonly List<string> _printed = new List<string>();

        private void OnLogMessage(string message, string stackTrace, LogType type)
        {
            _printed.Add(message);
        }

        [Test]
        public void TaggedInfoPrintsOnlyWhenItsTagAndTheInfoLevelAreOn()
        {
            LogSettingAsset setting = ScriptableDataManager.GetLogSetting();
            Log.SetLogLevelInfo(true);
            setting.SwitchOff(LogTags.Item);
            Application.logMessageReceived += OnLogMessage;
            try
            {

                Log.Info(LogTags.Item, "sword {0}", 1);
                Log.Info(LogTags.Quest, "quest {0}", 1);
                setting.SwitchOn(LogTags.Item);
                Log.Info(LogTags.Item, "sword {0}", 2);
                Log.SetLogLevelInfo(false);
                Log.Info(LogTags.Quest, "quest {0}", 2);

                CollectionAssert.AreEqual(new[] { "[Quest] quest 1", "[Item] sword 2" }, _printed);
            }
            finally
            {
                Application.logMessageReceived -= OnLogMessage;
            }
        }

        /// <summary>
        /// Outside the editor the boot leaves warnings switched off and errors on; info never goes
        /// to the file.
        /// </summary>
        [Test]
        public void WarningsAndErrorsReachTheLogFileWhenTheirLevelIsOn()
        {
            string path = Path.Combine(Application.persistentDataPath, "Client.log");
            string id = Guid.NewGuid().ToString("N");

            Log.Warning("hidden warning " + id);
            Log.Error("error " + id);
            Log.SetLogLevelWarning(true);
            Log.Warning("warning " + id);
            Log.SetLogLevelInfo(true);
            Log.Info("info " + id);

            string text = File.ReadAllText(path);
            StringAssert.Contains("[Error] error " + id, text);
            StringAssert.Contains("[Warning] warning " + id, text);
            StringAssert.DoesNotContain("hidden warning " + id, text);
            StringAssert.DoesNotContain("info " + id, text);
        }

        /// <summary>
        /// Two swings of the weapon attack on a skeleton: the meter lists the skill once and gives
        /// its physical damage per second since the first hit; the DPS tab's Clear empties it.
        /// </summary>
        [Test]
        public void DamageMeterCountsPlayerDamagePerSkill()
        {
            GameScene.StartGame();
            PlayerCharacter player = CombatScene.SpawnPlayer(0f, HitmarkNames.WeaponAttack1);
            player.Stat.Add(StatNames.PhysicalAttack, 20f);
            MonsterCharacter monster = CombatScene.SpawnMonster(CharacterNames.SkeletonWarrior, 1f, HitmarkNames.SkeletonWarriorAttack);
            Engine.Frames(3);
            GameStatistics statistics = Singleton<GameSetting>.Instance.Statistics;

            CombatScene.Swing(player, HitmarkNames.WeaponAttack1);
            Engine.RunFor(1f);
            CombatScene.Swing(player, HitmarkNames.WeaponAttack1);

            float dealt = monster.MaxLife - monster.CurrentLife;
            Assert.Greater(dealt, 0f);
            CollectionAssert.AreEqual(new[] { SkillNames.WeaponAttack }, statistics.Skills);
            Assert.AreEqual(dealt / 2f, statistics.GetPhysicalDPS(SkillNames.WeaponAttack, statistics.StartTime + 2f), 0.01f);
            Assert.AreEqual(0f, statistics.GetMagicalDPS(SkillNames.WeaponAttack, statistics.StartTime + 2f));

            DeveloperGUI gui = DevelopScene.AddDeveloperGUI();
            gui.Switch(true);
            DevelopScene.Click("DPS");
            DevelopScene.Click("Clear");
            Assert.AreEqual(0, statistics.Skills.Count);
            Assert.AreEqual(0f, statistics.StartTime);
        }
    }
}
