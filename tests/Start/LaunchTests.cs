using System.Collections.Generic;
using BeldeRen;
using NUnit.Framework;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P1: the booted app shows the early-access notice and a submit press leaves it through the
    /// loading scene for the title, with the scenes the start registers.
    /// </summary>
    public class LaunchTests : GameTest
    {
        [Test]
        public void SubmitOnTheNoticeGoesThroughLoadingToTitle()
        {
            List<string> loaded = new List<string>();
            UnityAction<Scene, LoadSceneMode> record = (scene, mode) => loaded.Add(scene.name);
            SceneManager.sceneLoaded += record;
            try
            {
                Start.Program.RegisterScenes();
                SceneManager.LoadScene("GameEarlyAccess");
                Engine.Frame();
                Assert.IsTrue(Object.FindObjectOfType<GameEarlyAccessScene>().IsStarted);

                // The notice ignores input for its first second.
                ReInput.players.GetPlayer(0).PressButton("UISubmit");
                Engine.Frames(5);
                Assert.AreEqual("GameEarlyAccess", SceneManager.GetActiveScene().name);

                Engine.RunFor(1f);
                ReInput.players.GetPlayer(0).PressButton("UISubmit");
                Engine.Frames(5);

                CollectionAssert.AreEqual(new[] { "GameEarlyAccess", "GameLoading", "GameTitle" }, loaded);
                Assert.IsTrue(Object.FindObjectOfType<GameTitleScene>().IsStarted);
                Assert.IsFalse(XScene.IsChangeScene);
            }
            finally
            {
                SceneManager.sceneLoaded -= record;
            }
        }
    }
}
