/*
 * Shows an NPC conversation one line at a time. A Setup call stores the lines and the speaker,
 * shows the first line's portrait, name and class, and starts typing. Each submit press in
 * LogicUpdate does one of three things: it finishes the line being typed, types the next line, or,
 * after the last line, completes the quest named by the first line, closes the popup and reselects
 * the NPC. The typing component calls OnCompleteTyping when a line is fully shown, and that line's
 * item is granted or discarded at that point. _currentIndex ties these steps together: it points
 * one past the line last started, or is 0 before any line starts.
 */
using System.Diagnostics;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using TMPro;
using BeldeRen;
using UnityEngine;
using UnityEngine.UI;

namespace ObmeRix.UserInterface {
    public class UIDialoguePopup : UIPopup {
        // Text

        public TextMeshProUGUI NameText;

        public TextMeshProUGUI ClassText;
        /// <summary>
        /// Renders each line and reports completion back through OnCompleteTyping, which Awake
        /// registers.
        /// </summary>
        public UITypingText TypingText;
        /// <summary>
        /// Shown once the current line is fully displayed, and hidden again while a new line types.
        /// </summary>
        public UIShortcut Shortcut;

        // Image
        public Image PortraitImage;

        public Sprite PortraitDummySprite;

        // 데이터
        private NPCNames _NPCName;
        /// <summary>
        /// When true, SetNPCPortait tries the unlock portrait before the normal one.
        /// </summary>
        private bool _isUnlockNPC;
        private DialogueStringData[] _dialogueDatas;
        private int _currentIndex;
        /// <summary>
        /// Deselected during Setup and reselected when the conversation ends; null after the
        /// name-based Setup until AutoSetNPC finds it.
        /// </summary>
        private InteractionObject _interactionObject;

        // 초기화 변수
        public NPCNames NPCNameForEditor;
        public DialogueTypes DialogueTypeForEditor;
        public int CaseForEditor;

        //=====================================================
        // 생성 시 설정
        //=====================================================
        public override void AutoGetComponents() {
            Shortcut = GetComponentInChildren<UIShortcut>();
            TypingText = GetComponentInChildren<UITypingText>();
            NameText        = this.FindComponent<TextMeshProUGUI>("Rect/UIDialoguePortrait/Name Text");
            ClassText         = this.FindComponent<TextMeshProUGUI>("Rect/UIDialoguePortrait/Class Text");
            PortraitImage     = this.FindComponent<Image>("Rect/UIDialoguePortrait/Portrait Image");
        }
        /// <summary>
        /// Calls to this method are compiled out unless UNITY_EDITOR is defined. It previews only
        /// the first line of the chosen dialogue, fully revealed with no typing, and leaves
        /// _dialogueDatas and _currentIndex unchanged.
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public void ForceSetDialogue() {
            var dialogueStringDatas = JsonDataManager.GetDialogStringData(NPCNameForEditor, DialogueTypeForEditor, CaseForEditor);

            if (DataValidator.IsValidArray(dialogueStringDatas)) {
                // NPC초상화의 스프라이트를 변경합니다.
                SetNPCPortait(dialogueStringDatas[0].Portrait);

                // NPC이름을 변경합니다.
                SetNPCName(dialogueStringDatas[0].Speaker);

                // NPC 클래스를 변경합니다.
                SetNPCClass(dialogueStringDatas[0].Speaker);

                // 대사를 변경합니다.
                string content = dialogueStringDatas[0].GetString();
                // The placeholders are replaced in the same order as in StartTyping, so the
                // preview shows the same text the game would.
                content = StringGetter.ReplaceAreaName(content);
                content = StringGetter.ReplaceStageName(content);
                content = StringGetter.ReplaceMonsterName(content);
                content = StringGetter.ReplaceNPCName(content);
                content = StringGetter.ReplaceItemName(content);
                TypingText.Setup(content);
                TypingText.Complete();
            }
        }
        [Conditional("UNITY_EDITOR")]
        public void ForceResetDialogue() {
            // Passing None hides the portrait instead of loading a sprite.
            SetNPCPortait(NPCNames.None);
            SetNPCName(NPCNames.None);
            SetNPCClass(NPCNames.None);
            TypingText.Setup(string.Empty);
            TypingText.Complete();
        }
        protected override void Awake() {
            base.Awake();
            // RegisterCompleteTyping replaces any earlier listener, so this popup is the typing
            // component's only completion listener.
            TypingText.RegisterCompleteTyping(this.OnCompleteTyping);
        }
        public override void Open() {
            // Reset before base.Open so that a reopened popup starts from the first line, not from
            // the previous conversation's position.
            _currentIndex = 0;
            base.Open();
        }
        public override void OnClose(bool result) {
            base.OnClose(result);
            // Stops a line that is still typing so its coroutine neither keeps writing nor fires
            // completion after the popup closes.
            TypingText.StopTyping();
        }

        //=====================================================
        // 대화팝업 설정
        //=====================================================
        public void Setup(NPC npc, DialogueStringData[] dialogues) {
            // The shortcut stays hidden until the first line finishes.
            DeactivateShortcut();
            _interactionObject = npc;
            _NPCName = npc.NPCName;
            _isUnlockNPC = npc.IsUnlockNPC;
            _dialogueDatas = dialogues;
            ResetCurrentIndex();

            // Shows the first line's speaker right away; StartTyping then sets the same fields
            // again from the line it types.
            if (DataValidator.IsValidArray(dialogues)) {
                // NPC초상화의 스프라이트를 변경합니다.
                SetNPCPortait(dialogues[0].Portrait);

                // NPC이름을 변경합니다.
                SetNPCName(dialogues[0].Speaker);

                // NPC 클래스를 변경합니다.
                SetNPCClass(dialogues[0].Speaker);
            }

            // 타이핑을 시작합니다.
            if (HasNextDialogue()) {
                StartTyping();
            }

            // NPC의 선택이 해제됩니다.
            DeselectNPC();
        }
        /// <summary>
        /// Works like the NPC overload but stores no interaction object, so nothing is deselected
        /// now or reselected on close unless AutoSetNPC is called afterwards.
        /// </summary>
        public void Setup(NPCNames npcName, bool isUnlockNPC, DialogueStringData[] dialogues) {
            DeactivateShortcut();
            _interactionObject = null;
            _NPCName = npcName;
            _isUnlockNPC = isUnlockNPC;
            _dialogueDatas = dialogues;
            ResetCurrentIndex();

            if (DataValidator.IsValidArray(dialogues)) {
                // NPC초상화의 스프라이트를 변경합니다.
                SetNPCPortait(dialogues[0].Portrait);

                // NPC이름을 변경합니다.
                SetNPCName(dialogues[0].Speaker);

                // NPC 클래스를 변경합니다.
                SetNPCClass(dialogues[0].Speaker);
            }

            // 타이핑을 시작합니다.
            if (HasNextDialogue()) {
                StartTyping();
            }

            // NPC의 선택이 해제됩니다.
            DeselectNPC();
        }
        private void SetNPCPortait(NPCNames speakerName) {
            if (PortraitImage != null) {
                if (speakerName == NPCNames.None) {
                    PortraitImage.SetActive(false);
                    return;
                }

                Sprite sprite = null;

                // Fallback order: the unlock portrait when _isUnlockNPC is set, then the speaker's
                // normal portrait, then the portrait for None.
                if (_isUnlockNPC) {
                    sprite = ResourcesManager.LoadSprite(speakerName.GetUnlockPortraitSpriteName());
                }
                if (sprite == null) {
                    sprite = ResourcesManager.LoadSprite(speakerName.GetPortraitSpriteName());
                }
                if (sprite == null) {
                    sprite = ResourcesManager.LoadSprite(NPCNames.None.GetPortraitSpriteName());
                }

                // If all three loads fail, the image keeps its previous sprite and visibility.
                if (sprite != null) {
                    PortraitImage.SetSprite(sprite);
                    PortraitImage.SetActive(true);
                }
            }
        }
        private void SetNPCName(NPCNames speakerName) {
            if (NameText != null) {
                NameText.SetText(StringGetter.GetString(speakerName));
            }
        }
        private void SetNPCClass(NPCNames speakerName) {
            if (ClassText != null) {
                ClassText.SetText(StringGetter.GetClassString(speakerName));
            }
        }
        public void AutoSetNPC() {
            // Looks up the NPC on the current stage by the name stored in Setup; on a miss
            // _interactionObject stays null and only a warning is logged.
            _interactionObject = GameApp.Instance.gameManager.Stage.FindNPC(_NPCName);
            if (_interactionObject != null) {
                Log.Info(LogTags.NPC, "대화 팝업의 NPC를 자동으로 설정합니다. {0}({1})", _NPCName.ToLogString(), _interactionObject.GetHierarchyName());
            } else {
                Log.Warning(LogTags.NPC, "대화 팝업의 NPC를 자동으로 설정할 수 없습니다. {0}", _NPCName.ToLogString());
            }
        }
        private void DeselectNPC() {
            if (_interactionObject != null) {
                _interactionObject.Deselect();
            }
        }
        private void ResetCurrentIndex() {
            _currentIndex = 0;
        }

        //=====================================================
        // 업데이트
        //=====================================================
        public override void LogicUpdate() {
            base.LogicUpdate();

            // While input is blocked, submit presses are ignored completely.
            if (IsBlockInput) {
                return;
            }

            // Both submit buttons act the same, and one press does exactly one of the three
            // branches below, checked in this order.
            if (TSInputManager.Instance.UISubmitButton.CheckState(ButtonStates.ButtonDown) ||
                TSInputManager.Instance.UISubmit2Button.CheckState(ButtonStates.ButtonDown)) {
                // A press during typing only reveals the rest of the line; Complete fires
                // OnCompleteTyping, which applies the line's item fields.
                if (TypingText.CheckTyping()) {
                    TypingText.StopTyping();
                    TypingText.Complete();
                    ActivateShortcut();
                    return;
                }

                // Next line: the shortcut hides again while it types.
                if (HasNextDialogue()) {
                    StartTyping();
                    DeactivateShortcut();
                    return;
                }

                // After the last line: the quest is completed first, then the popup closes, then
                // the NPC is reselected if its TrySelect allows it.
                CompleteQuest();
                CloseWithSuccess(); // 대화창을 종료합니다.

                if (_interactionObject != null) {
                    if (_interactionObject.TrySelect()) {
                        _interactionObject.Select();
                    }
                }
            }
        }
        /// <summary>
        /// True while a line remains. With 3 lines it is true at indices
        /// 0 to 2 and false at 3.
        /// </summary>
        private bool HasNextDialogue() {
            // 최대대사여부
            if (DataValidator.IsValid(_dialogueDatas)) {
                if (_dialogueDatas.Length > _currentIndex) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Shows line _currentIndex, updates the speaker UI from that line, then advances the
        /// index. The index is used without a bounds check, so callers check HasNextDialogue first.
        /// </summary>
        public void StartTyping() {
            string content = null;

            if (DataValidator.IsValid(_dialogueDatas)) {
                // 대사의 내용을 갱신합니다.
                content = _dialogueDatas[_currentIndex].GetString();
                content = StringGetter.ReplaceAreaName(content);
                content = StringGetter.ReplaceStageName(content);
                content = StringGetter.ReplaceMonsterName(content);
                content = StringGetter.ReplaceNPCName(content);
                content = StringGetter.ReplaceItemName(content);

                // 초상화의 스프라이트를 갱신합니다.
                SetNPCPortait(_dialogueDatas[_currentIndex].Portrait);

                // NPC이름을 변경합니다.
                SetNPCName(_dialogueDatas[_currentIndex].Speaker);

                // NPC 클래스를 변경합니다.
                SetNPCClass(_dialogueDatas[_currentIndex].Speaker);
            }

            // With no data, content stays null; Setup stores it but no typing starts.
            TypingText.Setup(content);

            // Only a non-empty line starts typing; the index moves on either way.
            if (!string.IsNullOrEmpty(content)) {
                TypingText.StartTyping();
            }
            // The index moves on even for an empty line, so the next press skips past it. An empty
            // line never types, so OnCompleteTyping does not fire and its AcquireItem and
            // DiscardItem are not applied.
            _currentIndex++;
        }
        private void ActivateShortcut() {
            if (Shortcut != null) {
                Shortcut.SetActive(true);
            }
        }
        private void DeactivateShortcut() {
            if (Shortcut != null) {
                Shortcut.SetActive(false);
            }
        }

        //=====================================================
        // 퀘스트 완료, 아이템 획득
        //=====================================================
        private void CompleteQuest() {
            // Only the first line's CompleteQuest counts; values on later lines are ignored.
            if (DataValidator.IsValid(_dialogueDatas)) {
                if (_dialogueDatas[0].CompleteQuest != QuestNames.None) {
                    GameApp.GetSelectedProfile().Quest.Complete(_dialogueDatas[0].CompleteQuest);
                }
            }
        }
        private void OnCompleteTyping() {
            ActivateShortcut();
            AcquireItem(_dialogueDatas[_currentIndex - 1].AcquireItem);
            DiscardRewardItemOnUnlock(_dialogueDatas[_currentIndex - 1].DiscardItem);
        }
        /// <summary>
        /// Branches on the item's data type. Only Potion, Elixir and ETC items can be granted; any
        /// other type logs an error.
        /// </summary>
        private void AcquireItem(ItemNames itemName) {
            if (itemName == ItemNames.None) {
                return;
            }

            var itemData = JsonDataManager.FindItemDataClone(itemName);
            if (!DataValidator.IsValid(itemData)) {
                return;
            }

            switch (itemData.Type) {
                case ItemTypes.Potion:
                    Log.Info(LogTags.NPC, "대화 종료시 지정된 아이템({0})을 획득니다.", itemName.ToLogString());
                    AddRewardPotion(itemName);
                    break;

                case ItemTypes.Elixir:
                    Log.Info(LogTags.NPC, "대화 종료시 지정된 아이템({0})을 획득니다.", itemName.ToLogString());
                    AddRewardElixir(itemName);
                    break;

                case ItemTypes.ETC:
                    Log.Info(LogTags.NPC, "대화 종료시 지정된 아이템({0})을 획득니다.", itemName.ToLogString());
                    AddRewardETC(itemName);
                    break;

                default:
                    Log.Error("대화 종료시 지정된 아이템({0})을 얻을 수 없습니다.", itemName.ToLogString());
                    break;
            }
        }
        private void AddRewardPotion(ItemNames itemName) {

            // The item name is converted to a potion name through its enum text, so the matching
            // members in both enums must share the same name.
            var sourceData = JsonDataManager.FindPotionDataClone(TSEnumEx.ConvertTo<PotionNames>(itemName.ToString()));
            if (!DataValidator.IsValid(sourceData)) {
                return;
            }

            var profile = GameApp.GetSelectedProfile();
            // If the first potion slot is full, nothing is added, but the notice below is still
            // spawned.
            if (!profile.Potion.CheckFullPotion1()) {
                profile.Potion.AddPotion1Count(1);
            }

            string logContent = StringGetter.GetObtainNoticeString(itemName);
            string spriteName = sourceData.Name.GetSpriteName();
            ResourcesManager.SpawnQuestNotice(logContent, spriteName);
        }
        private void AddRewardElixir(ItemNames itemName) {
            var sourceData = JsonDataManager.FindElixirDataClone(TSEnumEx.ConvertTo<ElixirNames>(itemName.ToString()));
            if (!DataValidator.IsValid(sourceData)) {
                return;
            }

            var character = GameApp.GetSelectedCharacter();
            character.Elixir.AddElixir(sourceData, 0);
            UIManager.Instance.SpawnItemMessage(itemName);
        }
        private void AddRewardETC(ItemNames itemName) {
            // The item is created and added only when TryTakeItem allows it; otherwise no message
            // appears either.
            if (UIInventoryHandler.TryTakeItem(itemName)) {
                UIInventoryHandler.TakeItem(VItemGenerator.CreateItem(itemName));
                UIManager.Instance.SpawnItemMessage(itemName);
            }
        }
        private void DiscardRewardItemOnUnlock(ItemNames itemName) {
            if (itemName == ItemNames.None) {
                return;
            }

            var itemData = JsonDataManager.FindItemDataClone(itemName);
            if (!DataValidator.IsValid(itemData)) {
                return;
            }

            // Only ETC items are removed from the profile inventory; any other type logs an error
            // and is kept.
            if (itemData.Type == ItemTypes.ETC) {
                Log.Info(LogTags.NPC, "해금시 지정된 아이템({0})을 버립니다.", itemName.ToLogString());
                GameApp.GetSelectedProfile().Inventory.RemoveItem(itemName);
            } else {
                Log.Error("대화 종료시 지정된 아이템({0})을 버릴 수 없습니다.", itemName.ToLogString());
            }
        }

    }
}
