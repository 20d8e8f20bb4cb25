using System.Collections.Generic;
using System.IO;
using System.Reflection;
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
            // A new process starts with the game's resource cache empty; an earlier test's
            // registered prefabs are destroyed with its objects.
            typeof(Resource.ResourcesManager).GetField("resourcesCache", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new Dictionary<string, object>());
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
