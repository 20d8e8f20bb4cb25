using NUnit.Framework;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P25: options changed in the options panel go to GameSetting, are stored when the panel
    /// closes and are read back by the next start.
    /// </summary>
    public class GameOptionTests : GameTest
    {
        private static GameSetting Setting
        {
            get { return Singleton<GameSetting>.Instance; }
        }

        [TearDown]
        public void RestorePlayOptions()
        {
            // Play options keep their value in memory when nothing is stored; a new process
            // would start from the defaults.
            Setting.Play.CameraShake = true;
        }

        [Test]
        public void ChangedOptionsAreStoredOnCloseAndReadByTheNextStart()
        {
            new GameObject("GameManager").AddComponent<GameManager>();
            UIManager ui = UIScreens.BuildUIManager();
            Engine.Frame();

            // The title's "Option" entry asks for the panel; what SpawnCenterPopup does with it.
            UIGameOptionPopup option = UIScreens.BuildOptionPopup();
            ui.PopupManager.CenterPopup = option;
            option.RegisterCloseCallback(ui.PopupManager.OnCloseCenterPopup);
            option.Open();
            Engine.Frame();
            Assert.AreEqual("Master Volume : 100%", option.MasterVolumeButton.NameText.TextPro.text);

            UIScreens.Click(option.MasterVolumeButton);
            UIScreens.Click(option.MusicVolumeButton);
            UIScreens.Click(option.MusicVolumeButton);
            UIScreens.Click(option.CameraShakeButton);
            UIScreens.Click(option.LanguageButton);
            Engine.Frame();
            Assert.AreEqual("마스터 볼륨 : 0%", option.MasterVolumeButton.NameText.TextPro.text);
            Assert.AreEqual("카메라 흔들림 : Off", option.CameraShakeButton.NameText.TextPro.text);

            ReInput.players.GetPlayer(0).PressButton("UICancel");
            Engine.Frames(3);
            Assert.IsNull(ui.PopupManager.CenterPopup);

            // The next start.
            Engine.Reset();
            GameApp.Create();

            Assert.AreEqual(0f, Setting.Audio.MasterVolume);
            Assert.AreEqual(0.1f, Setting.Audio.MusicVolume, 0.0001f);
            Assert.AreEqual(1f, Setting.Audio.SFXVolume);
            Assert.AreEqual(LanguageNames.Korean, Setting.Language.Name);
            Assert.IsFalse(Setting.Play.CameraShake);
        }
    }
}
