using NUnit.Framework;
using ObmeRix;
using UnityEngine;

/// <summary>
/// Boots the app once before any test, as the start does before its first scene: the data
/// sheets, data assets and settings are loaded. Tests that need a fresh app derive from
/// ObmeRix.Tests.GameTest, which boots it again per test.
/// </summary>
[SetUpFixture]
public class TestBoot
{
    [OneTimeSetUp]
    public void Boot()
    {
        ObmeRix.Tests.GameTest.DeleteSavedState();
        Engine.Reset();
        GameApp.Create();
    }

    [OneTimeTearDown]
    public void ShutDown()
    {
        Engine.Reset();
    }
}
