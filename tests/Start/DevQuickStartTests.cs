/*
 * Both tests register the scenes, load DevGameMain directly and run one frame, then check which
 * profile slot ends up selected. With nothing selected, the scene creates slot 0, selects it and
 * saves that choice. With slot 2 already selected, it keeps slot 2 and creates no slot 0.
 */
using NUnit.Framework;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ObmeRix.Tests
{
    /// <summary>
    /// D3: the developer's quick start (--scene DevGameMain) plays without going through the title.
    /// </summary>
    public class DevQuickStartTests : GameTest
    {
        [Test]
        public void DevGameMainCreatesAndSelectsProfileZero()
        {
            // The app that GameTest boots for each test starts with no selected profile, so any
            // profile seen later was made by the scene.
            Assert.IsNull(GameApp.GetSelectedProfile());

            Start.Program.RegisterScenes();
            SceneManager.LoadScene("DevGameMain");
            // One frame is enough for the scene's start to run.
            Engine.Frame();

            Assert.IsTrue(Object.FindObjectOfType<DevGameMainScene>().IsStarted);
            Assert.AreEqual(0, GameApp.GetSelectedProfile().SlotIndex);
            // Loading the game data back shows that the selection was written out, not only held
            // in memory.
            Assert.AreEqual(0, Data.GameData.Load().SelectedProfileIndex);
        }

        [Test]
        public void DevGameMainKeepsTheSelectedProfile()
        {
            GameApp.Instance.data.CreateProfile(2);
            GameApp.Instance.data.SelectProfile(2);

            Start.Program.RegisterScenes();
            SceneManager.LoadScene("DevGameMain");
            Engine.Frame();

            Assert.AreEqual(2, GameApp.GetSelectedProfile().SlotIndex);
            Assert.IsNull(GameApp.Instance.data.FindProfile(0));
        }
    }
}
