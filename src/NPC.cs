/*
 * Drives an interactable NPC whose visibility, dialogue and function follow saved profile
 * progress. Initialization loads the NPC data and the first uncompleted dialogue order, sets the
 * popup strings and price, and subscribes to player stat refreshes. Activate uses DetermineAppear
 * (quests, unlock type and parent spawner) to choose Appear or Disappear, and Appear sets up the
 * minimap icon and quest marker. Operating first tries the current dialogue. If none is pending,
 * it opens the NPC's popup or sends a reroll global event carrying the computed Price. When the
 * dialogue popup closes successfully, the order is marked complete, the order and count advance,
 * and the NPC may lock.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BeldeRen;
using BeldeRen.Extensions;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using UnityEngine;
using ObmeRix.UserInterface;
using UnityEngine.Events;

namespace ObmeRix
{
    public class NPC : InteractionObject
    {
        public NPCNames NPCName;

        public string NPCNameString;

        [Tooltip("팝업 열기가 아닌 다른 기능을 작동합니다")]
        public bool UseCustomOperation = false;

        [Tooltip("TRUE라면 퀘스트 마커가 나오지 않도록 합니다.")]
        public bool IgnoreQuestMarker = false;

        public Animator MarkerAnimator;

        public QuestNames AppearConditionQuest;

        /// <summary>
        /// AppearConditionQuest를 문자열로 저장한 변수
        /// </summary>
        public string AppearConditionQuestString;

        public QuestNames DisappearConditionQuest;

        /// <summary>
        /// DisappearConditionQuest를 문자열로 저장한 변수
        /// </summary>
        public string DisappearConditionQuestString;

        public QuestNames OperateConditionQuest;

        public string OperateConditionQuestString;

        public float DelayTimeForSpawnDialogue = 0;

        /// <summary>
        /// -1 means no order has been found yet. LoadDialogueOrder searches only while it is
        /// negative and stays -1 when every order in the range is already completed. After that it
        /// advances only in OnDespawnDialoguePopup.
        /// </summary>
        private int CurrentDialogueOrder { get; set; } = -1;

        /// <summary>
        /// A value of zero or below means no cap. A positive value limits how many dialogues this
        /// instance shows, counted by CurrentDialogueCount, which is held only in memory.
        /// </summary>
        public int AllowedDialogueCount = -1;

        private int CurrentDialogueCount { get; set; }

        public NPCUnlockTypes UnlockType;

        public string UnlockTypeString;

        [Tooltip("TRUE라면 NPC를 해금할 때 사용합니다.")]
        public bool IsUnlockNPC = false;

        public bool BlockFunctionOfUnlockNPC = false;

        public bool IsDisappearUponUnlocked;

        public bool UseCommonDialogueStageName;

        /// <summary>
        /// StartDialogueOrder and EndDialogueOrder bound an inclusive range of orders.
        /// EndDialogueOrder also marks the final dialogue, after which the NPC may lock itself.
        /// </summary>
        public int StartDialogueOrder;

        public int EndDialogueOrder = 0;

        /// <summary>
        /// Seconds to wait before base.Despawn runs, used only when a despawn trigger animation
        /// actually plays.
        /// </summary>
        public float DespawnAnimationTime;

        public GameTags TargetTag;

        public LayerMask TargetLayerMask;

        /// <summary>
        /// When set, the NPC appears only after this spawner reports IsDespawned. ForceAppear also
        /// moves the NPC to that spawner's character or death position.
        /// </summary>
        public CharacterSpawner AppearParentSpawner = null;

        /// <summary>
        /// This object appears and disappears together with the NPC, but it appears only if its own
        /// DetermineAppear passes.
        /// </summary>
        public InteractionObject LinekInteractionObject = null;

        public SellingItemGroup SellingItemGroup = null;

        public SellingItemObject SellingItem = null;

        public NPCExtra Extra = null;

        public UnityEvent OnDespawnDialoguePopupEvent;

        public override InteractionObjectTypes Type => InteractionObjectTypes.NPC;

        public Data.NPCData Data { get; private set; }

        public override void AutoGetComponents()
        {
            MarkerAnimator = this.FindComponent<Animator>("Marker Renderer");
        }

        public override void AutoSetting()
        {
            tag = GameTags.Interaction.ToString();
            Layer = (int)LayerNames.Interaction;

            TargetTag = GameTags.Character;
            // A mask with only the bit for the Dialogue layer index set. For example, index n
            // gives the value 2 to the power n.
            TargetLayerMask = 1 << (int)LayerNames.Dialogue;

            // Each enum is copied into its string only when set, and OnValidate reads the strings
            // back into the enums.
            if (NPCName != NPCNames.None)
            {
                NPCNameString = NPCName.ToString();
            }
            if (AppearConditionQuest != QuestNames.None)
            {
                AppearConditionQuestString = AppearConditionQuest.ToString();
            }
            if (DisappearConditionQuest != QuestNames.None)
            {
                DisappearConditionQuestString = DisappearConditionQuest.ToString();
            }
            if (OperateConditionQuest != QuestNames.None)
            {
                OperateConditionQuestString = OperateConditionQuest.ToString();
            }
            if (UnlockType != NPCUnlockTypes.None)
            {
                UnlockTypeString = UnlockType.ToString();
            }
        }

        public override void AutoNaming()
        {
        }

        protected override void OnValidate()
        {
            base.OnValidate();

            TSEnumEx.ConvertTo<NPCNames>(ref NPCName, NPCNameString);

            TSEnumEx.ConvertTo<QuestNames>(ref AppearConditionQuest, AppearConditionQuestString);
            TSEnumEx.ConvertTo<QuestNames>(ref DisappearConditionQuest, DisappearConditionQuestString);
            TSEnumEx.ConvertTo<QuestNames>(ref OperateConditionQuest, OperateConditionQuestString);

            TSEnumEx.ConvertTo<NPCUnlockTypes>(ref UnlockType, UnlockTypeString);
        }

        public override void Initialization()
        {
            // LoadNPCData must run first, because RefreshPrice and SetInteractionPopupString's
            // labels read Data. LoadDialogueOrder supplies CurrentDialogueOrder, which the
            // interaction string and lock checks depend on.
            LoadNPCData();
            LoadDialogueOrder();

            UIQuestPointOffset = new Vector2(-2, 20);
            if (IsUnlockNPC)
            {
                PlayLockAnimation();
            }
            SetInteractionPopupString();
            RefreshPrice();
            RegisterStatEvent();
            base.Initialization();
        }

        private void LoadNPCData()
        {
            Data = JsonDataManager.FindNPCDataClone(NPCName);
            // A missing entry is only logged. Later steps still run, and RefreshPrice and
            // SpawnPriceUI skip their work while Data is invalid.
            if (!this.Data.IsValid())
            {
                LogError("NPC 데이터를 읽어올 수 없습니다.");
            }
        }

        private void LoadDialogueOrder()
        {
            // The order is kept once found, so initializing again does not rewind progress gained
            // in this session.
            if (CurrentDialogueOrder >= 0)
            {
                return;
            }
            // Example: Start 0, End 2, with orders 0 and 1 completed in the profile, gives
            // CurrentDialogueOrder 2. If all three are completed, the search finds nothing and the
            // value stays -1.
            for (int i = StartDialogueOrder; i <= EndDialogueOrder; i++)
            {
                if (!ProfileInfo.Dialogue.IsCompleted(NPCName.ToString(), i))
                {
                    CurrentDialogueOrder = i;
                    LogInfo("NPC의 현재 대화 순서({0})를 불러옵니다.", i.ToSelectString());
                    return;
                }
            }
        }

        public override void Despawn()
        {
            // When the trigger animation plays, the NPC is locked so it cannot be operated
            // mid-animation, and base.Despawn is delayed by DespawnAnimationTime. The stat event
            // is unregistered immediately in both branches.
            if (PlayDespawnTriggerAnimation())
            {
                Lock();
                CoroutineNextTimer(DespawnAnimationTime, base.Despawn);
            }
            else
            {
                base.Despawn();
            }

            UnregisterStatEvent();
        }

        public override void Activate()
        {
            base.Activate();

            if (DetermineAppear())
            {
                // Every unlock type except AfterMeet registers the NPC as unlocked as soon as it
                // appears. AfterMeet NPCs are registered only after their dialogue popup closes
                // with a true result.
                if (UnlockType != NPCUnlockTypes.AfterMeet)
                {
                    LogInfo(" 첫 만남이 해금 조건이 아니라면 NPC를 등록합니다.");
                    ProfileInfo.NPC.Unlock(NPCName.ToString());
                }
                Appear();
            }
            else
            {
                Disappear();
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
            Disappear();
        }

        /// <summary>
        /// Every check must pass for the NPC to appear, and the first failing check returns false.
        /// </summary>
        public override bool DetermineAppear()
        {
            if (!base.DetermineAppear())
            {
                return false;
            }
            if (!CheckUnlockedNPC())
            {
                return false;
            }
            if (AppearConditionQuest != QuestNames.None)
            {
                if (!ProfileInfo.Quest.IsCompleted(AppearConditionQuest))
                {
                    return false;
                }
            }
            if (DisappearConditionQuest != QuestNames.None)
            {
                // Once the disappear quest is completed, the NPC stays hidden even if its appear
                // quest is also completed.
                if (ProfileInfo.Quest.IsCompleted(DisappearConditionQuest))
                {
                    return false;
                }
            }
            if (AppearParentSpawner != null)
            {
                // The NPC stays hidden while the parent spawner's character is still alive.
                if (!AppearParentSpawner.IsDespawned)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// None always passes. ConditionsMet defers to CheckUnlockSpecialCondition. AfterMeet needs
        /// a saved unlock for ordinary NPCs, while an unlock NPC stays visible while its dialogue
        /// is pending or when IsDisappearUponUnlocked is off.
        /// </summary>
        private bool CheckUnlockedNPC()
        {
            switch (UnlockType)
            {
                case NPCUnlockTypes.None:
                    return true;
                case NPCUnlockTypes.ConditionsMet:
                {
                    if (CheckUnlockSpecialCondition())
                    {
                        return true;
                    }
                    LogWarning($"해금 조건({UnlockType})을 만족하지 못하여 NPC가 나타나지 않습니다.");
                }
                    break;
                case NPCUnlockTypes.AfterMeet:
                    {
                        if (!IsUnlockNPC)
                        {
                            if (!ProfileInfo.NPC.IsUnlocked(NPCName.ToString()))
                            {
                                LogWarning($"해금 조건({UnlockType})을 만족하지 못하여 NPC가 나타나지 않습니다.");
                            }
                            else
                            {
                                LogInfo("해금된 상태에 해금 NPC가 아니라면 가시화합니다.");
                                return true;
                            }
                        }
                        else
                        {
                            // CurrentDialogueOrder is -1 when every order was completed, so the
                            // first test keeps a fully finished unlock NPC from counting as
                            // pending.
                            if (CurrentDialogueOrder >= 0 && !ProfileInfo.Dialogue.IsCompleted(NPCName.ToString(), CurrentDialogueOrder))
                            {
                                LogInfo("해금되지 않은 상태에 해금 NPC라면 가시화합니다.");
                                return true;
                            }
                            if (!IsDisappearUponUnlocked)
                            {
                                LogInfo("해금된 상태에 해금 NPC일 때 해금시 사라짐 토글이 비활성화되어있습니다. 가시화합니다.");
                                return true;
                            }
                            LogWarning($"해금 조건({UnlockType})을 만족하여 해금 NPC가 나타나지 않습니다.");
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// These conditions are tied to specific names. Any other NPC with ConditionsMet falls
        /// through to false and never appears.
        /// </summary>
        private bool CheckUnlockSpecialCondition()
        {
            switch (NPCName)
            {
                case NPCNames.Joane:
                case NPCNames.Granders:
                    if (ProfileInfo.Statistics.DeathCount > 0)
                    {
                        return true;
                    }
                    break;
                case NPCNames.Hanks:
                    // Holding any item of Magic or Rare grade is enough.
                    if (ProfileInfo.Inventory.CheckHaveItem(GradeNames.Magic) || ProfileInfo.Inventory.CheckHaveItem(GradeNames.Rare))
                    {
                        return true;
                    }
                    break;
            }
            return false;
        }

        public override void Appear()
        {
            base.Appear();
            LogInfo("NPC가 나타납니다.");

            SpawnMinimapIcon(MinimapObjectNames.NPC, NPCName.ToString());

            // 조건에 맞다면 퀘스트 표시를 추가합니다. 아니라면 제거합니다.
            if (TrySpawnDialogueMark())
            {
                ActivateQuestMinimap();
            }
            else
            {
                DeactivateQuestMinimap();
            }

            // The linked object decides for itself whether it appears.
            if (LinekInteractionObject != null)
            {
                if (LinekInteractionObject.DetermineAppear())
                {
                    LinekInteractionObject.Appear();
                }
            }
        }

        public override void Disappear()
        {
            base.Disappear();
            LogInfo("NPC가 사라집니다.");

            DeactivateQuestMinimap();

            // HUD 상단의 상호작용 가능 아이콘 미니멥 사라짐
            DespawnHUDMinimapIcon(MinimapObjectNames.NPC, NPCName.ToString());

            if (LinekInteractionObject != null)
            {
                LinekInteractionObject.Disappear();
            }

            if (Extra != null)
            {
                Extra.SetActive(false);
            }
        }

        public void ForceAppear()
        {
            LogInfo("NPC를 강제로 나타나게 합니다.");

            // Activate still runs DetermineAppear, so this only appears the NPC when its
            // conditions hold. base.Activate is then called again, and the quest marker is
            // re-evaluated afterwards.
            SetPositionToAppearParentPosition();
            LoadNPCData();
            Activate();
            base.Activate();

            // 조건에 맞다면 퀘스트 표시를 추가합니다. 아니라면 제거합니다.
            if (TrySpawnDialogueMark())
            {
                ActivateQuestMinimap();
            }
            else
            {
                DeactivateQuestMinimap();
            }
        }

        private void SetPositionToAppearParentPosition()
        {
            if (AppearParentSpawner != null)
            {
                if (AppearParentSpawner.SpawnedCharacter != null)
                {
                    position = AppearParentSpawner.SpawnedCharacter.position;
                }
                else
                {
                    // A zero death position is treated as unset, so the NPC keeps its current
                    // position.
                    if (!AppearParentSpawner.DeathPosition.IsZero())
                    {
                        position = AppearParentSpawner.DeathPosition;
                    }
                }
            }
        }

        private void RegisterStatEvent()
        {
            // The subscription is made only if a player exists at initialization. Without one,
            // later stat changes never refresh the price.
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                Singleton<CharacterManager>.Instance.Player.Stat.RegisterRefreshEvent(OnRefreshStat);
            }
        }

        private void UnregisterStatEvent()
        {
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                Singleton<CharacterManager>.Instance.Player.Stat.UnregisterRefreshEvent(OnRefreshStat);
            }
        }

        private void OnRefreshStat(StatNames statName, float addStatValue)
        {
            // Only UseGoldRate triggers a refresh here. Changes to RerollGoldBySkill, which
            // CalculatePrice also reads, do not.
            if (statName == StatNames.UseGoldRate)
            {
                RefreshPrice();
            }
        }

        public override bool DetermineLock()
        {
            // The NPC is locked when no dialogue is pending and its operate quest is unfinished.
            // Otherwise the base rules decide. Example: all dialogue done and the quest open gives
            // locked; a pending dialogue defers to the base rules.
            if (!DetermineSpawnDialogue() && !CheckCompleteOperateQuest())
            {
                return true;
            }

            if (base.DetermineLock())
            {
                return true;
            }

            return false;
        }

        protected override void OnOperate()
        {
            base.OnOperate();

            // 대화나 조건을 만족하여 상호작용이 가능하다면
            if (TrySpawnDialogue())
            {
                return;
            }

            // An unlock NPC can be set to offer only its dialogue, never its function.
            if (IsUnlockNPC && BlockFunctionOfUnlockNPC)
            {
                return;
            }

            OperateNPCFunction();
        }

        private void OperateNPCFunction()
        {
            // A popup NPC never sends the reroll event, even when Data.Type is set.
            if (Data.PopupName != UIPopupNames.None)
            {
                LogInfo("팝업을 여는 NPC라면 팝업을 엽니다.");
                if (DetermineSpawnNPCPopup())
                {
                    SpawnNPCPopup();
                }
                Deselect();
            }
            else
            {
                // 팝업을 여는 게 아니라 개별 작동이 필요하다면
                if (Data.Type != InteractionObjectUseTypes.None)
                {
                    LogInfo("개별 작동을 위한 글로벌 이벤트를 전송합니다.");
                    SendInteractionGlobalEvent();
                    // Price is recomputed right after the event, so it reflects the current reroll
                    // count for the next use.
                    RefreshPrice();
                }
            }
        }

        /// <summary>
        /// 완료해야 작동할 수 있는 퀘스트와 관련된 대화인지 확인합니다.
        /// </summary>
        private bool CheckCompleteOperateQuest()
        {
            // With no operate quest configured, this always returns true.
            if (OperateConditionQuest != QuestNames.None)
            {
                if (!ProfileInfo.Quest.IsCompleted(OperateConditionQuest))
                {
                    return false;
                }
            }
            return true;
        }

        #region Dialogue

        /// <summary>
        /// This runs the same checks as TrySpawnDialogue without spawning anything, so Select and
        /// DetermineLock can ask whether a dialogue is pending.
        /// </summary>
        private bool DetermineSpawnDialogue()
        {
            if (ProfileInfo.Dialogue.IsCompleted(NPCName.ToString(), CurrentDialogueOrder))
            {
                return false;
            }

            // Example: AllowedDialogueCount 2 with a count of 2 blocks further dialogue. A limit
            // of 0 or -1 never blocks.
            if (CurrentDialogueCount >= AllowedDialogueCount && AllowedDialogueCount > 0)
            {
                return false;
            }

            if (!JsonDataManager.ContainsDialogStringData(NPCName, DialogueTypes.Conversation, CurrentDialogueOrder))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 대화가 가능하다면 대화 팝업을 표시 합니다.
        /// </summary>
        private bool TrySpawnDialogue()
        {
            if (ProfileInfo.Dialogue.IsCompleted(NPCName.ToString(), CurrentDialogueOrder))
            {
                return false;
            }

            if (CurrentDialogueCount >= AllowedDialogueCount && AllowedDialogueCount > 0)
            {
                return false;
            }

            DialogueStringData[] stringDatas = JsonDataManager.GetDialogStringData(NPCName, DialogueTypes.Conversation, CurrentDialogueOrder);
            if (!stringDatas.IsValid())
            {
                return false;
            }

            // The method returns true as soon as the popup is scheduled, and the popup appears
            // after DelayTimeForSpawnDialogue seconds using the captured data.
            CoroutineNextTimer(DelayTimeForSpawnDialogue, () => SpawnDialoguePopup(stringDatas));
            return true;
        }

        private void SpawnDialoguePopup(DialogueStringData[] dataArray)
        {
            if (dataArray.IsValid())
            {
                UIDialoguePopup popup;
                // An unlock NPC's dialogue uses an unclosable popup.
                if (IsUnlockNPC)
                {
                    popup = UIManager.Instance.PopupManager.SpawnUnclosablePopup<UIDialoguePopup>(UIPopupNames.Dialogue, OnDespawnDialoguePopup);
                }
                else
                {
                    popup = UIManager.Instance.PopupManager.SpawnDialoguePopup<UIDialoguePopup>(UIPopupNames.Dialogue, OnDespawnDialoguePopup);
                }
                if (popup != null)
                {
                    popup.Setup(this, dataArray);
                    popup.rectTransform.anchoredPosition = Vector2.zero;
                }
            }
        }

        /// <summary>
        /// 대화를 진행합니다.
        /// </summary>
        private void OnDespawnDialoguePopup(bool popupResult)
        {
            // The camera zoom is reset whatever the result. Progress below advances only when
            // popupResult is true, and the UnityEvent fires in both cases.
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                CameraManager.Instance.ZoomDefault(Singleton<CharacterManager>.Instance.Player.transform);
            }
            if (popupResult)
            {
                // 해금 NPC에 대한 만남을 완료했다면 모든 대사가 끝나도 사용하지 않습니다.
                if (IsUnlockNPC)
                {
                    // After a successful meeting, the NPC is saved as unlocked, stops operating on
                    // select, and from then on is treated as an ordinary NPC.
                    ProfileInfo.NPC.Unlock(NPCName.ToString());
                    LogInfo("해금된 NPC라면 감지 시에 자동으로 작동하지 않습니다.");
                    UseOperateOnSelect = false;

                    LogInfo("해금된 NPC가 해금 관련 모든 대화를 끝마쳤다면 이 NPC는 더이상 해금 NPC가 아닙니다.");
                    IsUnlockNPC = false;
                }

                // 마지막 대화였고, 다른 팝업을 작동하거나 마지막에 처리해야 하는 기능이 없다면
                if (CurrentDialogueOrder >= EndDialogueOrder && Data.PopupName == UIPopupNames.None && Data.Type == InteractionObjectUseTypes.None)
                {
                    Lock();
                }

                // If the NPC is still usable, it is locked until the operate quest is completed,
                // and its selling items are prepared.
                if (!IsLocked)
                {
                    // 팝업 이후 상호작용을 잠금합니다.
                    if (!CheckCompleteOperateQuest())
                    {
                        Lock();
                    }

                    SellingItemGroup?.Initialize();
                    SellingItem?.Activate();
                }

                // The finished order is saved before the counters advance. The next order is not
                // checked against EndDialogueOrder here; the later checks stop when no dialogue
                // data exists for it.
                ProfileInfo.Dialogue.Complete(NPCName.ToString(), CurrentDialogueOrder);
                ++CurrentDialogueOrder;
                ++CurrentDialogueCount;

                DeactivateQuestMinimap();
            }

            OnDespawnDialoguePopupEvent.Invoke();
        }
        #endregion Dialogue

        #region Quest

        /// <summary>
        /// NPC의 퀘스트 표시 반환
        /// </summary>
        private bool TrySpawnDialogueMark()
        {
            if (!IsActive)
            {
                Log.Warning(LogTags.NPC, "{0}, NPC의 퀘스트 표시를 생성할수 없습니다. 비활성화된 NPC입니다.", NPCName);
                return false;
            }
            if (!Renderer.enabled)
            {
                Log.Warning(LogTags.NPC, "{0}, NPC의 퀘스트 표시를 생성할수 없습니다. 렌더러가 활성화 되어 있지 않습니다.", NPCName);
                return false;
            }
            if (IgnoreQuestMarker)
            {
                return false;
            }
            // The marker shows only when the NPC is active, rendered, not ignoring markers, and
            // its current dialogue is pending, within the count limit and present in the data.
            if (ProfileInfo.Dialogue.IsCompleted(NPCName.ToString(), CurrentDialogueOrder))
            {
                LogWarning("NPC의 퀘스트 마크를 표시할 수 없습니다. 현재 순서({0})의 대화를 완료했습니다.", CurrentDialogueOrder);
                return false;
            }

            if (CurrentDialogueCount >= AllowedDialogueCount && AllowedDialogueCount > 0)
            {
                LogWarning("NPC의 퀘스트 마크를 표시할 수 없습니다. 허용된 대화의 수를 초과했습니다. ({0}/{1})", CurrentDialogueCount, AllowedDialogueCount);
                return false;
            }

            if (!JsonDataManager.GetDialogStringData(NPCName, CurrentDialogueOrder).IsValid())
            {
                LogWarning("NPC의 퀘스트 마크를 표시할 수 없습니다. 현재 순서({0})의 대화를 찾을 수 없거나, 조건 퀘스트를 완료하지 못했습니다.", CurrentDialogueOrder);
                return false;
            }
            return true;
        }

        /// <summary>
        /// 퀘스트 포인트(!) 사용
        /// </summary>
        public void ActivateQuestMinimap()
        {
            if (MinimapIcon != null)
            {
                MinimapIcon.ActivateQuest();
            }
            if (MarkerAnimator != null)
            {
                MarkerAnimator.gameObject.SetActive(true);
            }
            LogInfo("NPC의 퀘스트 마크를 추가합니다.");
        }

        /// <summary>
        /// 퀘스트 포인트(!) 사용 안함
        /// </summary>
        public void DeactivateQuestMinimap()
        {
            if (MinimapIcon != null)
            {
                MinimapIcon.DeactivateQuest();
            }
            if (MarkerAnimator != null)
            {
                MarkerAnimator.gameObject.SetActive(false);
            }
            LogInfo("NPC의 퀘스트 마크를 삭제합니다.");
        }

        #endregion Quest

        #region Interaction

        private void SetInteractionPopupString()
        {
            string stringKey = NPCName.GetStringKey();
            string classKey = NPCName.GetClassStringKey();
            SetInteractionPopupString(stringKey, classKey);
        }

        public override string GetInteractionString()
        {
            // While a dialogue is pending, the label is the talk string. Otherwise the key is
            // built from the use type, for example RerollRelic gives NPC_Interaction_RerollRelic.
            if (ProfileInfo.Dialogue.IsCompleted(NPCName.ToString(), CurrentDialogueOrder))
            {
                return JsonDataManager.FindStringClone($"NPC_Interaction_{Data.Type}");
            }

            if (CurrentDialogueCount >= AllowedDialogueCount && AllowedDialogueCount > 0)
            {
                return JsonDataManager.FindStringClone($"NPC_Interaction_{Data.Type}");
            }

            if (!JsonDataManager.GetDialogStringData(NPCName, CurrentDialogueOrder).IsValid())
            {
                return JsonDataManager.FindStringClone($"NPC_Interaction_{Data.Type}");
            }

            return JsonDataManager.FindStringClone(EStringKey.Talk.ToString());
        }
        #endregion Interaction

        #region Log

        protected override void LogInfo(string format, params object[] args)
        {
            // Each message is prefixed with the NPC name and hierarchy path, so entries from
            // several NPCs can be told apart.
            format = $"{NPCName.ToLogString()}(Object:{this.GetHierarchyName()}) {format}";
            Log.Info(LogTags.NPC, format, args);
        }

        protected override void LogWarning(string format, params object[] args)
        {
            format = $"{NPCName.ToLogString()}(Object:{this.GetHierarchyName()}) {format}";
            Log.Warning(LogTags.NPC, format, args);
        }

        protected override void LogError(string format, params object[] args)
        {
            format = $"{NPCName.ToLogString()}(Object:{this.GetHierarchyName()}) {format}";
            Log.Error(format, args);
        }
        #endregion Log

        #region NPC Popup

        private bool DetermineSpawnNPCPopup()
        {
            // 팝업매니저가 없을 때
            if (UIManager.Instance == null)
            {
                return false;
            }

            return true;
        }

        private void SpawnNPCPopup()
        {
            StartCoroutine(ProcessSpawnProcess());
        }

        private IEnumerator ProcessSpawnProcess()
        {
            // The popup waits for the camera's default blend time before opening.
            float zoomTime = CameraManager.Instance.GetDefaultBlendTime();
            yield return new WaitForSeconds(zoomTime);
            UIManager.Instance.PopupManager.CallNPCSpawnPopup(Data.PopupName, NPCName, OnDespawnNPCPopup);
        }

        private void OnDespawnNPCPopup(bool result)
        {
            // The NPC is unlocked whatever result the popup reports.
            Unlock();
        }
        #endregion NPC Popup

        #region Buttons

        public override void Select()
        {
            base.Select();

            // Price UI and item initialization appear only when no dialogue is pending.
            if (!DetermineSpawnDialogue())
            {
                SpawnPriceUI();

                if (SellingItemGroup != null && SellingItemGroup.InitializeOnNPCSelected)
                {
                    SellingItemGroup.Initialize();
                }
            }
        }

        public override void Deselect()
        {
            base.Deselect();
            DespawnPriceUI();
        }

        protected override void SpawnInteractionUI()
        {
            if (TryOperate())
            {
                base.SpawnInteractionUI();
            }
        }

        protected override void SpawnPriceUI()
        {
            // The price UI is hidden once this use type has been rerolled 10 or more times.
            if (Data.IsValid() && CharacterInfo.ItemCandidates.GetRerollCount(Data.Type) < 10)
            {
                base.SpawnPriceUI();
            }
        }

        private void RefreshPrice()
        {
            // Price and currency keep their old values while Data is invalid.
            if (!Data.IsValid())
            {
                return;
            }

            CurrencyName = Data.RerollCurrency;
            Price = CalculatePrice();
            RefreshPriceUIText();
        }

        private int CalculatePrice()
        {
            float multiplier = 1f;
            int rerollCount = CharacterInfo.ItemCandidates.GetRerollCount(Data.Type);
            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                // Example: RerollPrice 100, two rerolls, RerollGoldBySkill 1, count multiplier 0.5
                // and UseGoldRate 1 give 1 × 1.5 × 1.5 × 1 = 2.25, so the price is floor(225) =
                // 225. With no rerolls the skill stat is not applied. Without a player, the
                // multiplier stays 1.
                if (rerollCount >= 1)
                {
                    multiplier = Singleton<CharacterManager>.Instance.Player.FindStatValue(StatNames.RerollGoldBySkill);
                    for (int i = 0; i < rerollCount; i++)
                    {
                        multiplier *= (1 + Data.RerollPriceMuliplierByCount);
                    }
                }
                multiplier *= Singleton<CharacterManager>.Instance.Player.FindStatValue(StatNames.UseGoldRate);
            }
            int price = Mathf.FloorToInt(Data.RerollPrice * multiplier);
            LogInfo("NPC의 갱신 가격을 설정합니다. 기본 가격:{0}, 갱신 횟수:{1}, 가격 비율:{2}, 최종 갱신 가격:{3}", Data.RerollPrice, rerollCount.ToSelectString(0), multiplier.GetPercentString(), price.ToSelectString(0));
            return price;
        }

        private void SendInteractionGlobalEvent()
        {
            switch (Data.Type)
            {
                case InteractionObjectUseTypes.RerollRelic:
                    GlobalEvent<int>.Send(GlobalEventType.NPC_INTERACTION_RELIC_REROLL, Price);
                    break;
                case InteractionObjectUseTypes.RerollFood:
                    GlobalEvent<int>.Send(GlobalEventType.NPC_INTERACTION_FOOD_REROLL, Price);
                    break;
                case InteractionObjectUseTypes.RerollSkill:
                    GlobalEvent<int>.Send(GlobalEventType.NPC_INTERACTION_SKILL_REROLL, Price);
                    break;
                case InteractionObjectUseTypes.RerollElixir:
                    GlobalEvent<int>.Send(GlobalEventType.NPC_INTERACTION_ELIXIR_REROLL, Price);
                    break;
                case InteractionObjectUseTypes.RerollPrayer:
                    // The prayer reroll sends its event without a price, unlike the other use
                    // types.
                    GlobalEvent.Send(GlobalEventType.NPC_INTERACTION_PRAYER_REROLL);
                    break;
            }
        }

        #endregion Buttons
    }
}
