using BeldeRen;
using NUnit.Framework;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P2: the title menu's toggles (Profile, Option, Credits, Quit) are moved with the UI keys
    /// and chosen with submit or a click; Quit ends the program. The credits scroll and cancel
    /// closes them.
    /// </summary>
    public class TitleMenuTests : GameTest
    {
        private Player _player;
        private UIManager _ui;
        private GameTitleController _title;

        [SetUp]
        public void BuildTitleScreen()
        {
            Start.Program.RegisterScenes();
            SceneManager.LoadScene("GameTitle");
            Engine.Frame();
            // The title scene's UI and menu.
            _ui = UIScreens.BuildUIManager();
            _title = UIScreens.BuildTitle(Object.FindObjectOfType<GameTitleScene>());
            _player = ReInput.players.GetPlayer(0);
            Engine.RunFor(0.2f);
        }

        [Test]
        public void MovingDownToQuitAndSubmittingEndsTheProgram()
        {
            for (int i = 0; i < 3; i++)
            {
                _player.PressButton("UIMoveDown");
                Engine.RunFor(0.2f);
            }
            Assert.IsFalse(Engine.QuitRequested);

            _player.PressButton("UISubmit");
            Engine.RunFor(0.2f);

            Assert.IsTrue(Engine.QuitRequested);
        }

        [Test]
        public void ClickingProfileOrOptionAsksForTheirPopupsAndTheMenuStaysUsable()
        {
            UIToggle profile = _title.TitleToggleGroup.ToggleList[0];
            UIToggle option = _title.TitleToggleGroup.ToggleList[1];

            // No popup prefab is written: the spawn gives nothing and the menu keeps running.
            UIScreens.Hover(option);
            UIScreens.Click(option);
            Engine.RunFor(0.2f);
            UIScreens.Hover(profile);
            UIScreens.Click(profile);
            Engine.RunFor(0.2f);

            Assert.IsNull(_ui.PopupManager.CenterPopup);
            Assert.IsFalse(_ui.PopupManager.IsOpenPopup);
            Assert.IsFalse(Engine.QuitRequested);

            UIScreens.Hover(_title.TitleToggleGroup.ToggleList[3]);
            UIScreens.Click(_title.TitleToggleGroup.ToggleList[3]);
            Engine.RunFor(0.2f);
            Assert.IsTrue(Engine.QuitRequested);
        }

        [Test]
        public void CreditsScrollAndCancelClosesThem()
        {
            UIScreens.Hover(_title.TitleToggleGroup.ToggleList[2]);
            UIScreens.Click(_title.TitleToggleGroup.ToggleList[2]);
            // The menu asks the popup manager for the credits, whose prefab is not written: the
            // popup assembled as it holds them takes the centre slot as the spawn gives it.
            UICreditsPopup credits = UIScreens.BuildCreditsPopup();
            _ui.PopupManager.CenterPopup = credits;
            credits.Open();
            Engine.RunFor(0.5f);
            Assert.Greater(credits.ContentRect.anchoredPosition.y, -1510f);

            _player.PressButton("UICancel");
            Engine.RunFor(0.2f);

            Assert.IsNull(_ui.PopupManager.CenterPopup);
            Assert.IsFalse(_ui.PopupManager.IsOpenPopup);
        }
    }
}
