using BeldeRen;
using NUnit.Framework;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P2: the title menu's toggles (Profile, Option, Credits, Quit) are moved with the UI keys
    /// and chosen with submit or a click; Quit ends the program.
    /// </summary>
    public class TitleMenuTests : GameTest
    {
        private Player _player;
        private UIManager _ui;
        private GameTitleController _title;

        [SetUp]
        public void BuildTitleScreen()
        {
            // The scene before the title made the GameManager, which set up the input.
            new GameObject("GameManager").AddComponent<GameManager>();
            _ui = UIScreens.BuildUIManager();
            GameTitleScene scene = new GameObject("GameTitle").AddComponent<GameTitleScene>();
            _title = UIScreens.BuildTitle(scene);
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
    }
}
