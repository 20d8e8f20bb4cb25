using NUnit.Framework;
using ObmeRix.Data.Game;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P24: the HUD's gauges follow the player's life and mana, the counters follow the currency
    /// events, and on a battle stage the remaining-monster counter counts down as monsters die.
    /// </summary>
    public class HUDTests : GameTest
    {
        [Test]
        public void PlayerPanelFollowsLifeManaAndCurrency()
        {
            VProfile profile = GameScene.StartGame();
            UIManager ui = UIScreens.BuildUIManager();
            UIScreens.BuildHUD(ui);
            PlayerCharacter player = UIScreens.BuildPlayer(CharacterNames.MagicSwordman);
            // The stage's spawner takes the player already there and announces the spawn.
            new GameObject("PlayerCharacterSpawner").AddComponent<PlayerCharacterSpawner>().SpawnCharacterOnStart = true;
            Engine.Frames(3);

            HUDPlayerCharacter hud = ui.HUDPlayerCharacter;
            Vital vital = player.MyVital;
            Assert.AreSame(vital, hud.LifeGauge.LinkedVital);
            Assert.Greater(vital.MaxResource, 0f);

            UIScreens.Hit(vital, 30f);
            vital.Mana.UseCurrentValue(40);

            Assert.AreEqual(vital.MaxLife - 30f, vital.CurrentLife);
            Assert.AreEqual((vital.MaxLife - 30f) + "/" + vital.MaxLife, hud.LifeGauge.ValueText.text);
            Assert.AreEqual(vital.LifeRate, hud.LifeGauge.FrontImage.fillAmount, 0.0001f);
            Assert.AreEqual((vital.MaxResource - 40f) + "/" + vital.MaxResource, hud.ResourceGauge.ValueText.text);
            Assert.AreEqual(vital.ResourceRate, hud.ResourceGauge.FrontValue, 0.0001f);

            UIPlayerCurrency currency = Object.FindObjectOfType<UIPlayerCurrency>();
            profile.Currency.Add(CurrencyNames.Gold, 1250);
            Assert.AreEqual("1,250", currency.GoldText.text);
            profile.Currency.Use(CurrencyNames.Gold, 250);
            Assert.AreEqual("1,000", currency.GoldText.text);
        }

        /// <summary>
        /// Monster prefabs are not loadable here, so each of the stage's spawners is a
        /// BossCharacterSpawner whose BossCharacter field holds the monster it spawns.
        /// </summary>
        [Test]
        public void RemainingMonsterCounterShowsTheSpawnedMonstersAndCountsDownAsTheyDie()
        {
            VProfile profile = GameScene.StartGame();
            profile.Stage.Initialize(false);
            profile.Stage.MoveToNextStage(StageNames.GallatinForest1);
            UIManager ui = WorldScene.BuildUI();
            UIRemainingMonster counter = UIScreens.BuildRemainingMonster(ui);
            WorldScene.BuildCameraRig();
            GameScene.BuildFloor(-5f, 20f);
            StageSystem prefab = WorldScene.BuildStagePrefab(StageNames.GallatinForest1);
            for (int i = 0; i < 3; i++)
            {
                WorldScene.AddBoss(prefab.gameObject, CharacterNames.Rilmozog, 4f + 3f * i).CustomSpawn = false;
            }

            StageSystem stage = WorldScene.SpawnStage(prefab);
            Engine.Frames(2);
            WorldScene.BuildPlayer(Vector3.zero);
            Engine.RunFor(0.2f);

            Assert.IsTrue(counter.Rect.activeSelf);
            Assert.AreEqual("x3", counter.CountText.TextPro.text);

            BossCharacterSpawner[] spawners = stage.GetComponentsInChildren<BossCharacterSpawner>();
            spawners[0].BossCharacter.MyVital.Life.Suicide();
            Assert.AreEqual("x2", counter.CountText.TextPro.text);
            spawners[1].BossCharacter.MyVital.Life.Suicide();
            Assert.AreEqual("x1", counter.CountText.TextPro.text);
            spawners[2].BossCharacter.MyVital.Life.Suicide();
            Assert.IsFalse(counter.Rect.activeSelf);
            // The last death completes the stage.
            Assert.IsTrue(profile.Stage.CheckProgress(StageProgress.Completed));
        }
    }
}
