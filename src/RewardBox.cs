/*
 * Runs a reward chest that, once opened, either offers relic or soul gem candidates at ItemPoints
 * or starts a currency drop. SetRewardType rolls for the advanced variant and sets the preview,
 * Activate locks the chest for a second, and Operate with OnOperate spawns the candidates after a
 * short delay. Candidate names are stored in CharacterInfo.ItemCandidates and saved, so a chest
 * spawned again reloads the same choices. A pick arrives as a global select event carrying the
 * item's Index, and _selectedIndex then blocks further picks. Moving to the next stage hands
 * unpicked relics to the relic collection and clears the stored candidates.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// 보상 상자
    /// </summary>
    public class RewardBox : BaseBox
    {
        #region Reference

        /// <summary>
        /// 보상 아이템이 위치할 위치 포인트
        /// </summary>
        public Transform[] ItemPoints;

        /// <summary>
        /// 보상 유형
        /// </summary>
        public RewardTypes RewardType;

        /// <summary>
        /// Shows the reward type before opening; SetPreviewSprite swaps its sprite and Operate
        /// hides it.
        /// </summary>
        public SpriteRenderer PreviewRenderer;

        /// <summary>
        /// One preview sprite per reward type, normal and advanced, chosen by RewardType in
        /// SetPreviewSprite.
        /// </summary>
        public Sprite PreviewRelicSprite;
        public Sprite PreviewAdvancedRelicSprite;

        public Sprite PreviewSoulGemSprite;
        public Sprite PreviewAdvancedSoulGemSprite;

        public Sprite PreviewCurrencySprite;
        public Sprite PreviewAdvancedCurrencySprite;

        /// <summary>
        /// Threshold compared against a random roll in CheckAdvancedChance; SetRewardType switches
        /// a base type to its advanced variant when the roll falls below it.
        /// </summary>
        [Range(0, 1)]
        public float AdvancedChance;
        #endregion Reference

        /// <summary>
        /// True for the three advanced types; passed to the item generators and the drop spawner as
        /// their advanced flag.
        /// </summary>
        private bool IsAdvanced
        {
            get { return RewardType == RewardTypes.AdvancedSoulGem || RewardType == RewardTypes.AdvancedRelic || RewardType == RewardTypes.AdvancedCurrency; }
        }

        /// <summary>
        /// Candidates spawned for the current opening, in spawn order; each spawn pass clears the
        /// list first.
        /// </summary>
        private readonly List<RewardBoxRelic> _rewardRelics = new List<RewardBoxRelic>();
        private readonly List<RewardSoulGem> _rewardSoulGems = new List<RewardSoulGem>();
        /// <summary>
        /// Holds -1 while nothing is picked, the picked Index after a choice, and 999 when the
        /// chest is settled without a pick (forced open, forced despawn, or a candidate relic
        /// destroyed); any positive value makes SelectItem ignore later picks.
        /// </summary>
        private int _selectedIndex = -1;

        /// <summary>
        /// Wait between opening the chest and spawning relic or soul gem candidates.
        /// </summary>
        private const float SPAWN_CANDIDATE_DELAY_TIME = 0.27f;
        private const float SPAWN_CURRENCY_DELAY_TIME = 0.27f;
        /// <summary>
        /// How long Activate keeps the chest locked before Unlock runs.
        /// </summary>
        private const float UNLOCK_DELAY_TIME = 1.0f;
        /// <summary>
        /// Number of candidate slots drawn, stored and reloaded per chest.
        /// </summary>
        private const int CANDIDATE_COUNT = 3;

        #region EditorOnly

        /// <summary>
        /// Editor helper: collects the item points from the children under "Renderer", leaving
        /// ItemPoints as it was when that child is missing, and finds the preview renderer.
        /// </summary>
        public override void AutoGetComponents()
        {
            Transform tr = this.FindComponent<Transform>("Renderer");
            if (tr != null)
            {
                ItemPoints = tr.GetComponentsInOnlyChildren<Transform>();
            }
            PreviewRenderer = this.FindComponent<SpriteRenderer>("Preview Renderer");
        }

        public override void AutoSetting()
        {
            Name = MapObjectNames.RewardBox;
        }

        public override void AutoNaming()
        {
        }

        #endregion // EditorOnly

        /// <summary>
        /// The select and destroy events are global, so every registered chest hears them and
        /// filters by its own state.
        /// </summary>
        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            GlobalEvent<int>.Register(GlobalEventType.ITEM_REWARD_BOX_SELECT_ITEM, OnGlobalEventSelectItem);
            GlobalEvent<RelicNames>.Register(GlobalEventType.ITEM_RELIC_DESTROY, OnGlobalEventDestroyRelic);
            GlobalEvent.Register(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
        }

        /// <summary>
        /// Must mirror RegisterGlobalEvent with the same handlers so a chest that is switched off
        /// stops reacting to picks.
        /// </summary>
        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            GlobalEvent<int>.Unregister(GlobalEventType.ITEM_REWARD_BOX_SELECT_ITEM, OnGlobalEventSelectItem);
            GlobalEvent<RelicNames>.Unregister(GlobalEventType.ITEM_RELIC_DESTROY, OnGlobalEventDestroyRelic);
            GlobalEvent.Unregister(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
        }

        /// <summary>
        /// 상자에 있는 아이템 중 하나를 선택했을 때 호출됩니다.
        /// </summary>
        private void OnGlobalEventSelectItem(int index)
        {
            // Every chest receives the select event, so only one that has been opened reacts.
            if (IsOperated == false)
            {
                return;
            }

            SelectItem(index);
            // Progress, candidate clearing and saving run even when SelectItem ignores the pick,
            // as after a forced open that set _selectedIndex to 999.
            ProfileInfo.Stage.SetStageProgress(Stage.StageProgress.Rewarded);
            // Stored candidates are cleared before the save, so the saved data no longer holds
            // them.
            CharacterInfo.ItemCandidates.ClearAllRelicsInBox();
            CharacterInfo.ItemCandidates.ClearAllSoulGemsInBox();
            GameApp.Instance.SaveGameData();
        }

        private void OnGlobalEventDestroyRelic(RelicNames soulGemName)
        {
            // Only a relic of this box settles it, and only while nothing is picked.
            if (_selectedIndex >= 0 || _rewardRelics.Exists(relic => relic.RelicName == soulGemName) == false)
            {
                return;
            }

            // Removes the other candidates and marks the chest settled with 999, so SelectItem
            // ignores any later select event.
            DespawnRewardRelics(soulGemName);
            _selectedIndex = 999;
        }

        private void OnMoveToStage()
        {
            // Unpicked relics are handed back before the stored candidates are cleared.
            RegisterDroppable();
            CharacterInfo.ItemCandidates.ClearAllRelicsInBox();
            CharacterInfo.ItemCandidates.ClearAllSoulGemsInBox();
        }

        public override void Initialization()
        {
            base.Initialization();

            // Resets the pick marker so a reused chest accepts a new selection.
            _selectedIndex = -1;
        }

        /// <summary>
        /// Rolls once per call; on success a base type becomes its advanced counterpart and the
        /// drop spawner receives the flag, otherwise the requested type is kept as given. The
        /// preview sprite and interaction text are refreshed afterwards so they match the final
        /// type.
        /// </summary>
        public void SetRewardType(RewardTypes rewardType)
        {
            if (CheckAdvancedChance())
            {
                if (rewardType == RewardTypes.Relic)
                {
                    RewardType = RewardTypes.AdvancedRelic;
                }
                else if (rewardType == RewardTypes.SoulGem)
                {
                    RewardType = RewardTypes.AdvancedSoulGem;
                }
                else if (rewardType == RewardTypes.Currency)
                {
                    RewardType = RewardTypes.AdvancedCurrency;
                }

                // The spawner's flag is set only on a successful roll, so a failed roll leaves any
                // earlier value in place.
                if (DropObjectSpawner != null)
                    DropObjectSpawner.IsAdvanced = IsAdvanced;
            }
            else
            {
                RewardType = rewardType;
            }
            SetPreviewSprite();
            AutoSetInteractionPopupString();
        }


        /// <summary>
        /// Example: with AdvancedChance 0.25, a roll of 0.1 returns true and 0.3 returns false; a
        /// roll equal to the chance fails because the comparison is strict.
        /// </summary>
        private bool CheckAdvancedChance()
        {
            if (TSRandomEx.GetFloatValue() < AdvancedChance)
            {
                return true;
            }

            return false;
        }

        protected void SetPreviewSprite()
        {
            // Each of the six reward types has its own sprite; any other type hides the preview.
            switch (RewardType)
            {
                case RewardTypes.Relic:
                    {
                        PreviewRenderer.TrySetSprite(PreviewRelicSprite);
                        PreviewRenderer.SetActive(true);
                    }
                    break;
                case RewardTypes.AdvancedRelic:
                    {
                        PreviewRenderer.TrySetSprite(PreviewAdvancedRelicSprite);
                        PreviewRenderer.SetActive(true);
                    }
                    break;
                case RewardTypes.SoulGem:
                    {
                        PreviewRenderer.TrySetSprite(PreviewSoulGemSprite);
                        PreviewRenderer.SetActive(true);
                    }
                    break;
                case RewardTypes.AdvancedSoulGem:
                    {
                        PreviewRenderer.TrySetSprite(PreviewAdvancedSoulGemSprite);
                        PreviewRenderer.SetActive(true);
                    }
                    break;
                case RewardTypes.Currency:
                    {
                        PreviewRenderer.TrySetSprite(PreviewCurrencySprite);
                        PreviewRenderer.SetActive(true);
                    }
                    break;
                case RewardTypes.AdvancedCurrency:
                    {
                        PreviewRenderer.TrySetSprite(PreviewAdvancedCurrencySprite);
                        PreviewRenderer.SetActive(true);
                    }
                    break;
                default:
                    {
                        PreviewRenderer.SetActive(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Builds the popup text from string keys for the chest's Name and current RewardType, so
        /// it must run after RewardType is final.
        /// </summary>
        private void AutoSetInteractionPopupString()
        {
            string name = StringGetter.GetStringKey(Name);
            string type = StringGetter.GetStringKey(RewardType);

            SetInteractionPopupString(name, type);
        }

        public override bool DetermineActivate()
        {
            return base.DetermineActivate();
        }

        public override void Activate()
        {
            base.Activate();

            // The spawn animation plays now and its sound on the next frame, then the chest stays
            // locked until the one-second timer calls Unlock, which adds the unlock sound.
            PlaySpawnAnimation();
            CoroutineNextFrame(PlaySpawnSFX);
            Lock();

            CoroutineNextTimer(UNLOCK_DELAY_TIME, Unlock);
        }

        public override void Unlock()
        {
            base.Unlock();
            PlayUnlockSFX();
        }

        public override void Operate()
        {
            base.Operate();

            PlayOperateSFX();

            // The preview is hidden once the chest opens; the null-conditional lets a chest
            // without a preview renderer open.
            PreviewRenderer?.SetActive(false);
        }

        protected override void OnOperate()
        {
            // Relic and soul gem chests spawn their candidates after SPAWN_CANDIDATE_DELAY_TIME;
            // currency chests start dropping at once. Other types spawn nothing but still reach
            // base.OnOperate.
            switch (RewardType)
            {
                case RewardTypes.Relic:
                case RewardTypes.AdvancedRelic:
                    {
                        CoroutineNextTimer(SPAWN_CANDIDATE_DELAY_TIME, SpawnRewardRelics);
                    }
                    break;
                case RewardTypes.SoulGem:
                case RewardTypes.AdvancedSoulGem:
                    {
                        CoroutineNextTimer(SPAWN_CANDIDATE_DELAY_TIME, SpawnRewardSoulGems);
                    }
                    break;
                case RewardTypes.Currency:
                case RewardTypes.AdvancedCurrency:
                    {
                        DropObjectSpawner?.StartDrop();
                    }
                    break;
            }

            base.OnOperate();
        }

        /// <summary>
        /// Marks the chest opened and settled without spawning items: the open animation plays, the
        /// preview hides, and 999 makes any later select event a no-op in SelectItem.
        /// </summary>
        public void ForceSetOperated()
        {
            PlayOperateAnimation();
            IsOperated = true;
            PreviewRenderer?.SetActive(false);
            _selectedIndex = 999;
        }

        /// <summary>
        /// Same as ForceSetOperated, but it plays the despawn animation instead of the open one.
        /// </summary>
        public void ForceDespawn()
        {
            PlayDespawnTriggerAnimation();
            IsOperated = true;
            PreviewRenderer?.SetActive(false);
            _selectedIndex = 999;
        }

        #region Relics

        /// <summary>
        /// 보상 유물을 생성합니다.
        /// </summary>
        public void SpawnRewardRelics()
        {
            // Clearing first keeps the list limited to this opening's spawns, which the select,
            // destroy and stage-move handlers walk.
            _rewardRelics.Clear();
            RelicNames[] candidates = SetupRelicCandidateNames();
            for (int i = 0; i < ItemPoints.Length; i++)
            {
                // One prefab per item point, parented to it; a failed spawn skips that point.
                RewardBoxRelic rewardItem = SpawnRewardBoxRelic(ItemPoints[i]);
                if (rewardItem == null)
                {
                    continue;
                }

                rewardItem.localPosition = Vector3.zero;
                // Index i ties the item to candidate slot i and is the value the item later sends
                // in the select event.
                rewardItem.Setup(i, candidates[i]);
                _rewardRelics.Add(rewardItem);
            }
            // Saving here persists the candidates registered during setup.
            GameApp.Instance.SaveGameData();
        }

        /// <summary>
        /// 유물 후보자를 설정합니다.
        /// </summary>
        private RelicNames[] SetupRelicCandidateNames()
        {
            RelicNames[] candidates = new RelicNames[CANDIDATE_COUNT];
            // 상자에 이미 유물 데이터가 있을 경우 그것을 불러옵니다.
            // - 리롤이나 클리어 후 다시 생성했을 경우 기존 리스트를 참조함
            if (CharacterInfo.ItemCandidates.ContainsRelicsInBox())
            {
                for (int i = 0; i < CANDIDATE_COUNT; i++)
                {
                    candidates[i] = CharacterInfo.ItemCandidates.FindRelicInBox(i);
                    Log.Info(LogTags.Relic, "미리 등록된 상자의 ({0})번째 유물 후보({1})를 불러옵니다.", i + 1, candidates[i].ToLogString());
                }
            }
            else
            {
                for (int i = 0; i < CANDIDATE_COUNT; i++)
                {
                    // Each slot is drawn independently from the reward box pool at the chest's
                    // Level; a None result is neither stored nor registered, leaving that slot at
                    // the enum's default value.
                    RelicNames relicName = VItemGenerator.PickRelicItem(DropSpawnerNames.RewardBox, Level, IsAdvanced);
                    if (relicName != RelicNames.None)
                    {
                        candidates[i] = relicName;
                        CharacterInfo.ItemCandidates.RegisterRelicInBox(i, candidates[i]);
                    }
                    Log.Info(LogTags.Relic, "상자의 ({0})번째 유물 후보({1})를 뽑습니다.", i + 1, candidates[i].ToLogString());
                }
            }
            return candidates;
        }

        private RewardBoxRelic SpawnRewardBoxRelic(Transform parent)
        {
            // Spawns the RewardBoxRelic prefab under the given point; callers treat a null result
            // as a skipped slot.
            RewardBoxRelic obj = ResourcesManager.SpawnPrefab<RewardBoxRelic>("RewardBoxRelic", parent);
            return obj;
        }

        /// <summary>
        /// Keeps only the relic matching relicName and despawns every other candidate; returns
        /// early when the list fails validation or holds no relic of that name.
        /// </summary>
        private void DespawnRewardRelics(RelicNames relicName)
        {
            if (DataValidator.IsValid(_rewardRelics) == false)
            {
                return;
            }

            if (_rewardRelics.Exists(relic => relic.RelicName == relicName) == false)
            {
                return;
            }

            Log.Info(LogTags.Relic, "보상상자에 속한 보상 유물이 파괴되었습니다. 선택하지 않은 다른 후보를 삭제합니다.");
            for (int i = 0; i < _rewardRelics.Count; ++i)
            {
                if (_rewardRelics[i].RelicName != relicName)
                {
                    _rewardRelics[i].DespawnByDeselect();
                }
            }
        }

        #endregion Relics

        #region SoulGems

        /// <summary>
        /// 보상 소울젬을 생성합니다.
        /// </summary>
        public void SpawnRewardSoulGems()
        {
            // Follows the same steps as SpawnRewardRelics: clear, set up candidates, spawn one per
            // item point, then save.
            _rewardSoulGems.Clear();
            SoulGemNames[] candidates = SetupSoulGemCandidateNames();
            for (int i = 0; i < ItemPoints.Length; i++)
            {
                RewardSoulGem rewardItem = SpawnRewardSoulGem(ItemPoints[i]);
                if (rewardItem == null)
                {
                    continue;
                }

                rewardItem.localPosition = Vector3.zero;
                rewardItem.Setup(i, candidates[i]);
                _rewardSoulGems.Add(rewardItem);
            }
            GameApp.Instance.SaveGameData();
        }

        /// <summary>
        /// 영혼 보석 후보자를 설정합니다.
        /// </summary>
        private SoulGemNames[] SetupSoulGemCandidateNames()
        {
            SoulGemNames[] candidates = new SoulGemNames[CANDIDATE_COUNT];
            // 상자에 이미 영혼 보석 데이터가 있을 경우 그것을 불러옵니다.
            // - 리롤이나 클리어 후 다시 생성했을 경우 기존 리스트를 참조함
            if (CharacterInfo.ItemCandidates.ContainsSoulGemsInBox())
            {
                for (int i = 0; i < CANDIDATE_COUNT; i++)
                {
                    candidates[i] = CharacterInfo.ItemCandidates.FindSoulGemInBox(i);
                    Log.Info(LogTags.SoulGem, "미리 등록된 상자의 ({0})번째 영혼 보석 후보({1})를 불러옵니다.", i + 1, candidates[i].ToLogString());
                }
            }
            else
            {
                // All candidates come from one call; if it returns fewer than three names, the
                // missing slots stay at the enum's default and are neither registered nor logged.
                // For example, two names fill slots 0 and 1 and leave slot 2 at its default.
                SoulGemNames[] soulGemNames = VItemGenerator.PickSoulGemItems(IsAdvanced);
                for (int i = 0; i < CANDIDATE_COUNT; i++)
                {
                    if (soulGemNames.Length > i)
                    {
                        if (soulGemNames[i] != SoulGemNames.None)
                        {
                            candidates[i] = soulGemNames[i];
                            CharacterInfo.ItemCandidates.RegisterSoulGemInBox(i, candidates[i]);
                        }
                        Log.Info(LogTags.SoulGem, "상자의 ({0})번째 영혼 보석 후보({1})를 뽑습니다.", i + 1, candidates[i].ToLogString());
                    }
                }
            }
            return candidates;
        }

        private RewardSoulGem SpawnRewardSoulGem(Transform parent)
        {
            RewardSoulGem obj = ResourcesManager.SpawnPrefab<RewardSoulGem>("RewardSoulGem", parent);
            return obj;
        }

        #endregion SoulGems

        /// <summary>
        /// 선택한 보상 아이템을 처리합니다.
        /// </summary>
        private void SelectItem(int index)
        {
            // Returns early when the stored index is positive (a pick or the 999 marker) or equals
            // the incoming index; -1 lets any pick through.
            if (_selectedIndex > 0 || _selectedIndex == index)
            {
                return;
            }
            // The index is recorded before the items are resolved, so a repeated event for the
            // same index returns at the check above.
            _selectedIndex = index;

            // Currency chests spawn no candidate items, so a pick on them only records the index.
            switch (RewardType)
            {
                case RewardTypes.Relic:
                case RewardTypes.AdvancedRelic:
                    {
                        SelectRelic(index);
                    }
                    break;
                case RewardTypes.SoulGem:
                case RewardTypes.AdvancedSoulGem:
                    {
                        SelectSoulGem(index);
                    }
                    break;
            }
        }

        /// <summary>
        /// 선택한 보상 유물을 획득합니다.
        /// </summary>
        private void SelectRelic(int index)
        {
            // The item whose list position equals index is taken; every other candidate is
            // despawned through DespawnByDeselect.
            if (DataValidator.IsValid(_rewardRelics))
            {
                for (int i = 0; i < _rewardRelics.Count; ++i)
                {
                    if (index == i)
                    {
                        _rewardRelics[i].TakeItem();
                    }
                    else
                    {
                        _rewardRelics[i].DespawnByDeselect();
                    }
                }
            }
        }

        /// <summary>
        /// 선택한 보상 영혼석을 획득합니다.
        /// </summary>
        private void SelectSoulGem(int index)
        {
            // Applies the same rule as SelectRelic to the soul gem candidates.
            if (DataValidator.IsValid(_rewardSoulGems))
            {
                for (int i = 0; i < _rewardSoulGems.Count; ++i)
                {
                    if (index == i)
                    {
                        _rewardSoulGems[i].TakeItem();
                    }
                    else
                    {
                        _rewardSoulGems[i].DespawnByDeselect();
                    }
                }
            }
        }

        /// <summary>
        /// Registers every spawned relic whose list position differs from _selectedIndex. With
        /// three relics and 1 picked, relics 0 and 2 are registered; with -1 or 999, all three are.
        /// Soul gems are not handed back.
        /// </summary>
        private void RegisterDroppable()
        {
            for (int i = 0; i < _rewardRelics.Count; ++i)
            {
                if (i != _selectedIndex)
                {
                    RelicCollectionManager.Instance.RegisterCandidate(_rewardRelics[i].RelicName);
                }
            }
        }

        private void PlaySpawnSFX()
        {
            // Chest sounds play at the chest's own position.
            AudioManager.Instance.PlaySFXOneShot(SoundNames.RewardBox_Spawn, position);
        }

        private void PlayUnlockSFX()
        {
            AudioManager.Instance.PlaySFXOneShot(SoundNames.RewardBox_Unlock, position);
        }

        private void PlayOperateSFX()
        {
            AudioManager.Instance.PlaySFXOneShot(SoundNames.RewardBox_Open, position);
        }
    }
}
