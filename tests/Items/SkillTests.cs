/*
 * Each of the three tests calls StartPlaying first. It starts a swordman game, keeps the selected
 * character's record and the built player in the two fields, and lets two frames run. Each test
 * then levels the character up to get points, builds the tree elements for its skills and clicks
 * them. It checks the record's skill levels and remaining points after the clicks.
 */
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P9: skill points from levels are spent on the skill tree, the skill is bound to a key and
    /// cast from it, and a reset gives the points back.
    /// </summary>
    public class SkillTests : GameTest
    {
        /// <summary>
        /// The profile's character record, whose skill levels and points the clicks change; _player
        /// is the scene's character, checked to follow the same levels.
        /// </summary>
        private VCharacter _character;
        private PlayerCharacter _player;

        private void StartPlaying()
        {
            VProfile profile = GameScene.StartGame(CharacterNames.MagicSwordman);
            _character = profile.GetSelectedCharacter();
            ItemsScene.BuildHUD();
            _player = ItemsScene.BuildPlayer(CharacterNames.MagicSwordman);
            Engine.Frames(2);
        }

        [Test]
        public void LearnedSkillIsBoundToCast1AndCastAndResetRefundsPoints()
        {
            StartPlaying();
            // Two levels leave two points, so the two clicks below take the skill to level 2 with
            // 0 left, and the reset returns both.
            _character.LevelUp(2);
            UISkillTreeElement sword = ItemsScene.BuildSkillTree(SkillNames.SwordOfFire)[0];
            Assert.AreEqual(UISkillState.Unlearned, _character.Skill.GetSkillState(sword.SkillData));

            UIScreens.Click(sword);
            UIScreens.Click(sword);
            Assert.AreEqual(2, _character.Skill.Find(SkillNames.SwordOfFire).Level);
            Assert.AreEqual(0, _character.Skill.GetTotalRemainingPoint());
            Assert.AreEqual(2, _player.Skill.FindLevel(SkillNames.SwordOfFire));

            // The key-binding popup's choice (UCSkillRegisterSlot) puts it on Cast1.
            _character.Skill.SwapAssign(SkillNames.SwordOfFire, ActionNames.Cast1);
            Assert.AreEqual(SkillNames.SwordOfFire, _character.Skill.FindName(ActionNames.Cast1));

            // The press goes through the input the player reads; a running cooldown two frames
            // later shows the bound skill was cast.
            ReInput.players.GetPlayer(0).PressButton("Cast1");
            Engine.Frames(2);
            Assert.IsTrue(_player.Skill.Find(SkillNames.SwordOfFire).IsCooldown);

            _character.Skill.ResetAllSkill(_character.Name);
            Assert.IsFalse(_character.Skill.Contains(SkillNames.SwordOfFire));
            Assert.AreEqual(2, _character.Skill.GetTotalRemainingPoint());
            Assert.AreEqual(0, _player.Skill.FindLevel(SkillNames.SwordOfFire));
        }

        [Test]
        public void CoreSkillOpensAfterThreePointsAreSpent()
        {
            StartPlaying();
            // Four points: a first orb click with nothing spent is refused and keeps all 4; three
            // sword clicks then let one orb click spend the last.
            _character.LevelUp(4);
            UISkillTreeElement[] tree = ItemsScene.BuildSkillTree(SkillNames.SwordOfFire, SkillNames.OrbOfFire);
            UISkillTreeElement sword = tree[0], orb = tree[1];

            UIScreens.Click(orb);
            Assert.IsFalse(_character.Skill.Contains(SkillNames.OrbOfFire));
            Assert.AreEqual(4, _character.Skill.GetTotalRemainingPoint());

            UIScreens.Click(sword);
            UIScreens.Click(sword);
            UIScreens.Click(sword);
            UIScreens.Click(orb);
            Assert.AreEqual(1, _character.Skill.Find(SkillNames.OrbOfFire).Level);
            Assert.AreEqual(0, _character.Skill.GetTotalRemainingPoint());
        }

        [Test]
        public void ResetGivesBackLevelUpPointsButNotBookPoints()
        {
            StartPlaying();
            _character.LevelUp(1);
            // A point from an item on top of the level's one; both clicks spend them, and the
            // reset returns only one, leaving 1.
            _character.Skill.AddRemainingPoint(UISkillPointTypes.Item, 1);
            UISkillTreeElement sword = ItemsScene.BuildSkillTree(SkillNames.SwordOfFire)[0];
            UIScreens.Click(sword);
            UIScreens.Click(sword);

            _character.Skill.ResetAllSkill(_character.Name);
            Assert.AreEqual(1, _character.Skill.GetTotalRemainingPoint());
        }
    }
}
