using BeldeRen;
using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P25: in the main scene the pause key asks for the pause menu; while the menu is open the
    /// player takes no damage; "Exit" returns to the title keeping the run, "Give Up" is refused
    /// outside the maps that allow it.
    /// </summary>
    public class PauseTests : GameTest
    {
        private UIManager _ui;
        private PlayerCharacter _player;
        private VProfile _profile;

        [SetUp]
        public void StartMainScene()
        {
            Start.Program.RegisterScenes();
            _profile = GameScene.NewProfile();

            SceneManager.LoadScene("GameMain");
            Engine.Frame();
            // The main scene's UI, whose popup manager has "Use Pause Popup" set.
            _ui = UIScreens.BuildUIManager();
            _ui.PopupManager.UsePausePopup = true;
            _player = UIScreens.BuildPlayer(CharacterNames.MagicSwordman);
            Engine.Frames(2);
        }

        /// <summary>
        /// What UIPopupManager.SpawnPausePopup does with the spawned prefab.
        /// </summary>
        private UIPausePopup ShowPausePopup()
        {
            UIPausePopup popup = UIScreens.BuildPausePopup();
            UIPopupManager manager = _ui.PopupManager;
            manager.BlockSpawnPopup = true;
            manager.PausePopup = popup;
            popup.RegisterCloseCallback(manager.OnCloseSettingPopup);
            popup.Open();
            return popup;
        }

        [Test]
        public void PauseKeyAsksForThePopupWhichKeepsThePlayerFromHarmUntilPausedAgain()
        {
            Player input = ReInput.players.GetPlayer(0);
            input.PressButton("UIPause");
            Engine.Frames(3);
            // The pause prefab is not written: the spawn gives nothing and the game goes on.
            Assert.IsNull(_ui.PopupManager.PausePopup);

            ShowPausePopup();
            float life = _player.MyVital.CurrentLife;
            UIScreens.Hit(_player.MyVital, 30f);
            Assert.AreEqual(life, _player.MyVital.CurrentLife);

            input.PressButton("UIPause");
            Engine.Frames(3);
            Assert.IsNull(_ui.PopupManager.PausePopup);
            Assert.IsFalse(_ui.PopupManager.IsOpenPopup);

            UIScreens.Hit(_player.MyVital, 30f);
            Assert.AreEqual(life - 30f, _player.MyVital.CurrentLife);
        }

        [Test]
        public void ExitConfirmedGoesToTheTitleAndKeepsTheRun()
        {
            StageNames stage = _profile.Stage.CurrentStageName;
            UIPausePopup pause = ShowPausePopup();

            UIScreens.Click(pause.ExitButton);
            Assert.IsTrue(pause.ConfirmGroup.activeSelf);
            UIScreens.Click(pause.ConfirmYesButton);
            Engine.Frames(3);

            Assert.AreEqual("GameTitle", SceneManager.GetActiveScene().name);
            Assert.AreEqual(stage, GameApp.GetSelectedProfile().Stage.CurrentStageName);
            Assert.AreEqual(stage, GameData.Load().GetSelectedProfile().Stage.CurrentStageName);
        }

        [Test]
        public void CancelInTheOptionsGoesBackToTheMenuInsteadOfClosingIt()
        {
            UIPausePopup pause = ShowPausePopup();
            UIScreens.Click(pause.GameOptionButton);
            Assert.IsTrue(pause.OptionGroup.activeSelf);

            ReInput.players.GetPlayer(0).PressButton("UICancel");
            Engine.Frames(3);

            Assert.IsFalse(pause.OptionGroup.activeSelf);
            Assert.AreSame(pause, _ui.PopupManager.PausePopup);
        }

        [Test]
        public void CancelClosesTheMainPopupAgainOnceAnUnclosableDialogueOverItEnds()
        {
            // The credits and dialogue prefabs (inactive assets) where the popup spawns load them.
            foreach (UIPopup prefab in new UIPopup[] { UIScreens.BuildCreditsPopup(), WorldScene.BuildDialoguePopup() })
            {
                prefab.gameObject.SetActive(false);
                Engine.RegisterPrefab(PathManager.FindPrefabPath(prefab.name), prefab.gameObject);
            }
            UIPopupManager manager = _ui.PopupManager;
            Assert.IsNotNull(manager.SpawnCenterPopup(UIPopupNames.Credits, null));
            Assert.IsNotNull(manager.SpawnUnclosablePopup(UIPopupNames.Dialogue));
            Engine.RunFor(0.5f);

            // A dialogue with no line left ends on submit; cancel alone leaves it open.
            Player input = ReInput.players.GetPlayer(0);
            input.PressButton("UICancel");
            Engine.RunFor(0.2f);
            Assert.IsNotNull(manager.UnclosablePopup);
            input.PressButton("UISubmit");
            Engine.RunFor(0.2f);
            Assert.IsNull(manager.UnclosablePopup);

            input.PressButton("UICancel");
            Engine.RunFor(0.2f);
            Assert.IsNull(manager.CenterPopup);
            Assert.IsFalse(manager.IsLockPopup);
            Assert.IsFalse(manager.BlockSpawnPopup);
        }

        [Test]
        public void GiveUpIsLockedOnAStageOfNoNamedMap()
        {
            StageNames stage = _profile.Stage.CurrentStageName;
            UIPausePopup pause = ShowPausePopup();

            UIScreens.Click(pause.GiveUpButton);
            Engine.Frames(3);

            Assert.IsTrue(pause.GiveUpButton.IsLocked);
            Assert.AreEqual("GameMain", SceneManager.GetActiveScene().name);
            Assert.AreEqual(stage, _profile.Stage.CurrentStageName);
        }
    }
}
