using NUnit.Framework;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using Rewired;
using UnityEngine;

namespace ObmeRix.Tests
{
    /// <summary>
    /// P20: talking to an NPC walks its dialogue lines in the current language; closing the
    /// dialogue completes the lines' quest and unlocks an NPC met for the first time.
    /// </summary>
    public class NpcDialogueTests : GameTest
    {
        private VProfile _profile;
        private UIManager _ui;

        [SetUp]
        public void BuildScene()
        {
            _profile = GameScene.StartGame();
            _ui = WorldScene.BuildUI();
            WorldScene.BuildCameraRig();
            GameScene.BuildFloor(-5f, 20f);
            WorldScene.BuildPlayer(Vector3.zero);
        }

        private static void Interact(InteractionObject interaction)
        {
            if (interaction.TryOperate())
            {
                interaction.Operate();
            }
        }

        private static void PressSubmit()
        {
            ReInput.players.GetPlayer(0).PressButton("UISubmit");
            Engine.RunFor(0.1f);
        }

        [Test]
        public void TalkingToClaraWalksHerLinesInKoreanThenCompletesTheQuestAndUnlocksHer()
        {
            Singleton<GameSetting>.Instance.Language.SetLanguage(LanguageNames.Korean);
            StageSystem prefab = WorldScene.BuildStagePrefab(StageNames.SourceOfSuccession);
            NPC clara = WorldScene.BuildNpc(prefab.gameObject, NPCNames.Clara, 1f);
            clara.IsUnlockNPC = true;
            clara.UnlockType = NPCUnlockTypes.AfterMeet;
            // Spawned as the main scene does, the stage initializes her.
            clara = WorldScene.SpawnStage(prefab).GetComponentInChildren<NPC>();
            Engine.RunFor(0.2f);
            Assert.IsFalse(_profile.NPC.IsUnlocked("Clara"));

            Interact(clara);
            Engine.Frames(2);

            // Her dialogue popup is spawned from its prefab, which is not written: here it is
            // built and opened as the popup manager opens it for her (unclosable, with her close
            // callback) and given her lines as she gives them.
            UIDialoguePopup popup = WorldScene.BuildDialoguePopup();
            _ui.PopupManager.UnclosablePopup = popup;
            popup.RegisterCloseCallback(result => clara.SendMessage("OnDespawnDialoguePopup", result));
            popup.Open();
            popup.Setup(clara, JsonDataManager.GetDialogStringData(NPCNames.Clara, DialogueTypes.Conversation, 0));
            Engine.RunFor(0.3f);

            PressSubmit();
            Assert.AreEqual("바론을 도우러 오셨군요.", popup.TypingText.TextPro.text);
            PressSubmit();
            PressSubmit();
            Assert.AreEqual("이제부터 제가 당신을 돕겠습니다.", popup.TypingText.TextPro.text);
            Assert.IsFalse(_profile.Quest.IsCompleted(QuestNames.MeetClaraForBaron));

            PressSubmit();

            Assert.IsTrue(_profile.Quest.IsCompleted(QuestNames.MeetClaraForBaron));
            Assert.IsTrue(_profile.NPC.IsUnlocked("Clara"));
            Assert.IsTrue(_profile.Dialogue.IsCompleted("Clara", 0));
            // With nothing more to say and no shop, she is done with.
            Assert.IsTrue(clara.IsLocked);
        }

        [Test]
        public void AnEmptyLineIsPassedOverAndTheDialogueStillEnds()
        {
            Singleton<GameSetting>.Instance.Language.SetLanguage(LanguageNames.Korean);
            UIDialoguePopup popup = WorldScene.BuildDialoguePopup();
            bool closed = false;
            popup.RegisterCloseCallback(result => closed = true);
            _ui.PopupManager.UnclosablePopup = popup;
            popup.Open();
            popup.Setup(NPCNames.Clara, false, new[]
            {
                new DialogueStringData { NPC = NPCNames.Clara, Speaker = NPCNames.Clara, Korean = "" },
                new DialogueStringData { NPC = NPCNames.Clara, Speaker = NPCNames.Clara, Korean = "안녕하세요." },
            });
            Engine.RunFor(0.3f);

            PressSubmit();
            PressSubmit();
            Assert.AreEqual("안녕하세요.", popup.TypingText.TextPro.text);
            PressSubmit();

            Assert.IsTrue(closed);
        }
    }
}
