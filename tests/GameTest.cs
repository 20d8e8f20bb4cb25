using System.IO;
using NUnit.Framework;
using ObmeRix.Data;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// Each test starts from an empty engine, no save file and no prefs, and a freshly booted
    /// app, as a first start of the program would; it ends with every object destroyed.
    /// </summary>
    public abstract class GameTest
    {
        [SetUp]
        public void BootApp()
        {
            Engine.Reset();
            DeleteSavedState();
            GameApp.Create();
        }

        [TearDown]
        public void ShutDownApp()
        {
            Engine.Reset();
        }

        public static void DeleteSavedState()
        {
            if (File.Exists(GameData.SaveFilePath))
            {
                File.Delete(GameData.SaveFilePath);
            }
            PlayerPrefs.DeleteAll();
        }
    }
}
