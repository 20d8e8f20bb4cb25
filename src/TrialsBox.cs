/*
 * A trial reward box tied to a parent MonsterWave. Initialization draws a random reward type,
 * shows a matching preview sprite and sets the interaction strings; the box stays locked until the
 * wave completes, and an operate attempt while locked starts the wave. Opening spawns relic or
 * soul gem candidates on the item points, or starts the drop spawner for currency. Candidates are
 * stored in ItemCandidates so later spawns reuse them; a select event takes one and despawns the
 * rest, a destroy event for one of its relics despawns the others, and moving to another stage
 * registers unselected relics as candidates.
 */
using ObmeRix.Audio;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// 시련 보물상자.
    /// </summary>
    public class TrialsBox : BaseBox
    {
        /// <summary>
        /// Delay between opening and spawning the candidates or starting the currency drop.
        /// </summary>
        private const float SPAWN_CANDIDATE_DELAY_TIME = 0.4f;

        public Transform[] ItemPoints;
        public MonsterWave MonsterWave;

        public RewardTypes RewardType;
        public SpriteRenderer PreviewRenderer;
        public Sprite PreviewRelicSprite;
        public Sprite PreviewAdvancedRelicSprite;
        public Sprite PreviewSoulGemSprite;
        public Sprite PreviewAdvancedSoulGemSprite;
        public Sprite PreviewCurrencySprite;
        public Sprite PreviewAdvancedCurrencySprite;

        /// <summary>
        /// True for the three Advanced reward types; passed to the drop spawner and to the relic
        /// and soul gem pickers.
        /// </summary>
        private bool IsAdvanced
        {
            get
            {
                switch (RewardType)
                {
                    case RewardTypes.AdvancedSoulGem:
                    case RewardTypes.AdvancedRelic:
                    case RewardTypes.AdvancedCurrency:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public float GoldMultiplier = 1000f;
        public float MagicStoneMultiplier = 100f;

        public override void AutoGetComponents()
        {
            // The wave is searched among parents, not children; OnCollision hooks its completion
            // to Unlock.
            MonsterWave = this.FindFirstParentComponent<MonsterWave>();
            var rendererParent = this.FindComponent<Transform>("Renderer");
            if (rendererParent != null)
            {
                // Item points are the transforms under the "Renderer" child, and their order gives
                // the candidate slot numbers.
                ItemPoints = rendererParent.GetComponentsInOnlyChildren<Transform>();
            }
        }

        public override void AutoSetting()
        {
            Name = MapObjectNames.TreasureBox;
        }

        public override void AutoNaming()
        {
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();
            // Each registration is mirrored in UnregisterGlobalEvent with the same handler, and
            // the two lists must stay in step.
            GlobalEvent<int>.Register(GlobalEventType.ITEM_REWARD_BOX_SELECT_ITEM, OnGlobalEventSelectItem);
            GlobalEvent<RelicNames>.Register(GlobalEventType.ITEM_RELIC_DESTROY, OnGlobalEventDestroyRelic);
            GlobalEvent.Register(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();
            GlobalEvent<int>.Unregister(GlobalEventType.ITEM_REWARD_BOX_SELECT_ITEM, OnGlobalEventSelectItem);
            GlobalEvent<RelicNames>.Unregister(GlobalEventType.ITEM_RELIC_DESTROY, OnGlobalEventDestroyRelic);
            GlobalEvent.Unregister(GlobalEventType.MOVE_TO_STAGE, OnMoveToStage);
        }

        private void OnGlobalEventSelectItem(int index)
        {
            // Select events that arrive before this box has opened are ignored.
            if (!IsOperated)
            {
                return;
            }

            SelectItem(index);

            // After selection the stage is marked Rewarded and both stored candidate lists are
            // cleared before saving, so the next candidate setup draws new names instead of
            // loading these.
            ProfileInfo.Stage.SetStageProgress(Stage.StageProgress.Rewarded);
            CharacterInfo.ItemCandidates.ClearAllRelicsInBox();
            CharacterInfo.ItemCandidates.ClearAllSoulGemsInBox();
            GameApp.Instance.SaveGameData();
        }

        private void OnGlobalEventDestroyRelic(RelicNames soulGemName)
        {
            // Only a relic of this box settles it, and only while nothing is picked; a relic sale
            // sets 999, which also blocks later selection.
            if (_selectedIndex >= 0 || !_rewardRelics.Exists(relic => relic.RelicName == soulGemName))
            {
                return;
            }

            // 보상상자 안에 선택하지 않은 유물을 삭제합니다.
            DespawnRewardRelics(soulGemName);

            // 999 matches no slot index, so RegisterDroppable later registers every listed relic,
            // the destroyed one included.
            _selectedIndex = 999;
        }

        private void OnMoveToStage()
        {
            // Unselected relics are registered before the stored candidates are cleared.
            RegisterDroppable();
            CharacterInfo.ItemCandidates.ClearAllRelicsInBox();
            CharacterInfo.ItemCandidates.ClearAllSoulGemsInBox();
        }

        public override void Initialization()
        {
            base.Initialization();

            // The reward type is picked first because the preview sprite and the popup subkey both
            // read it.
            PickAndSetRewardType();
            SetPreviewSprite();
            AutoSetInteractionPopupString();
        }

        public override void Activate()
        {
            base.Activate();
            PlaySpawnAnimation();
        }

        private void PickAndSetRewardType()
        {
            // 보상 타입을 뽑습니다.
            var values = TSEnumEx.GetValues<RewardTypes>(true);
            int index = TSRandomEx.Range(0, values.Length);
            RewardType = values[index];

            if (DropObjectSpawner != null)
            {
                // The spawner gets IsAdvanced here, so a currency drop started in OnOperate uses
                // the picked tier.
                DropObjectSpawner.IsAdvanced = IsAdvanced;
            }
        }

        protected void SetPreviewSprite()
        {
            // Any reward type without a case here hides the preview renderer.
            switch (RewardType)
            {
                case RewardTypes.Relic:
                    PreviewRenderer.TrySetSprite(PreviewRelicSprite);
                    PreviewRenderer.SetActive(true);
                    break;
                case RewardTypes.AdvancedRelic:
                    PreviewRenderer.TrySetSprite(PreviewAdvancedRelicSprite);
                    PreviewRenderer.SetActive(true);
                    break;
                case RewardTypes.SoulGem:
                    PreviewRenderer.TrySetSprite(PreviewSoulGemSprite);
                    PreviewRenderer.SetActive(true);
                    break;
                case RewardTypes.AdvancedSoulGem:
                    PreviewRenderer.TrySetSprite(PreviewAdvancedSoulGemSprite);
                    PreviewRenderer.SetActive(true);
                    break;
                case RewardTypes.Currency:
                    PreviewRenderer.TrySetSprite(PreviewCurrencySprite);
                    PreviewRenderer.SetActive(true);
                    break;
                case RewardTypes.AdvancedCurrency:
                    PreviewRenderer.TrySetSprite(PreviewAdvancedCurrencySprite);
                    PreviewRenderer.SetActive(true);
                    break;
                default:
                    PreviewRenderer.SetActive(false);
                    break;
            }
        }

        private void AutoSetInteractionPopupString()
        {
            var key = StringGetter.GetStringKey(Name);
            // 원래.. 작동전에는 보상상자 유형에 대해 아무것도 알려주지 않는게 원칙..
            var rewardTypeString = StringGetter.GetStringKey(RewardType);
            // The reward type's string key is passed as the subkey, so the interaction popup names
            // the reward type before the box is opened.
            SetInteractionPopupString(key, rewardTypeString);
        }

        public override bool TrySelect()
        {
            // Unlike SealedRuneBox, selection is not blocked while the wave runs; only an inactive
            // or already operated box is refused.
            if (!IsActive && !ActivatedByInteraction)
            {
                LogWarning("비활성화된 오브젝트를 선택할 수 없습니다.");
                return false;
            }
            else if (IsOperated)
            {
                LogWarning("이미 작동한 오브젝트를 선택할 수 없습니다.");
                return false;
            }

            return true;
        }

        public override bool TryOperate(TSCharacter character = null)
        {
            // 몬스터 웨이브가 다 완료되지 않으면
            if (IsLocked)
            {
                // While locked, an attempt starts the wave unless it is already running and always
                // returns false; Unlock from the wave's completion lifts the lock.
                if (!MonsterWave.IsProress)
                {
                    MonsterWave.StartSpawn();
                }

                return false;
            }

            return base.TryOperate(character);
        }

        public override void Operate()
        {
            base.Operate();
            // The preview is hidden once the box is open.
            PreviewRenderer?.SetActive(false);

            // 보물상자 여는 소리를 재생합니다.
            SingletonMonoBehaviour<AudioManager>.Instance.PlaySFXOneShot(SoundNames.UI_Sound_Open_Artifact_UniqueSlot);
        }

        protected override void OnOperate()
        {
            // Spawning is scheduled before base.OnOperate runs, and each path waits
            // SPAWN_CANDIDATE_DELAY_TIME (0.4) first.
            switch (RewardType)
            {
                case RewardTypes.Relic:
                case RewardTypes.AdvancedRelic:
                    CoroutineNextTimer(SPAWN_CANDIDATE_DELAY_TIME, SpawnRewardRelics);
                    break;
                case RewardTypes.SoulGem:
                case RewardTypes.AdvancedSoulGem:
                    CoroutineNextTimer(SPAWN_CANDIDATE_DELAY_TIME, SpawnRewardSoulGems);
                    break;
                case RewardTypes.Currency:
                case RewardTypes.AdvancedCurrency:
                    // Without a drop spawner, a currency box opens with nothing spawned here.
                    if (DropObjectSpawner != null)
                    {
                        CoroutineNextTimer(SPAWN_CANDIDATE_DELAY_TIME, DropObjectSpawner.StartDrop);
                    }
                    break;
                default:
                    break;
            }

            base.OnOperate();
        }

        #region RewardBox Relic

        /// <summary>
        /// Spawned relic candidates in item point order; refilled at each spawn and read by
        /// selection, destroy handling and RegisterDroppable.
        /// </summary>
        private readonly System.Collections.Generic.List<RewardBoxRelic> _rewardRelics
            = new System.Collections.Generic.List<RewardBoxRelic>();

        public void SpawnRewardRelics()
        {
            // Clearing first drops references from an earlier spawn.
            _rewardRelics.Clear();
            RelicNames[] relicNames = SetupRelicCandidateNames();
            for (int n = 0; n < ItemPoints.Length; n++)
            {
                // A failed spawn skips its slot; the list then has no entry for it, and later
                // relics sit one position lower than their slot n.
                var itemRelic = SpawnRewardBoxRelic(ItemPoints[n]);
                if (itemRelic == null)
                {
                    continue;
                }

                itemRelic.localPosition = Vector3.zero;
                // Slot n gets candidate n and index n, so relicNames needs an entry for every item
                // point.
                itemRelic.Setup(n, relicNames[n]);
                _rewardRelics.Add(itemRelic);
            }

            // Saves right after spawning, once any newly drawn candidates have been registered in
            // ItemCandidates.
            GameApp.Instance.SaveGameData();
        }

        private RelicNames[] SetupRelicCandidateNames()
        {
            // Always three candidates; any slot not filled keeps the enum's default value.
            var relicNames = new RelicNames[3];

            // Stored candidates are reused instead of drawing new ones.
            if (CharacterInfo.ItemCandidates.ContainsRelicsInBox())
            {
                for (int n = 0; n < 3; ++n)
                {
                    relicNames[n] = CharacterInfo.ItemCandidates.FindRelicInBox(n);
                    Log.Info(LogTags.Relic, "미리 등록된 상자의 ({0})번째 유물 후보({1})를 불러옵니다.",
                        n + 1, relicNames[n].ToLogString());
                }
            }
            else
            {
                for (int n = 0; n < 3; ++n)
                {
                    var relicName = VItemGenerator.PickRelicItem(DropSpawnerNames.RewardBox, Level, IsAdvanced);
                    // A None pick is neither stored nor registered; the slot keeps its default
                    // value and is logged with it.
                    if (relicName != RelicNames.None)
                    {
                        relicNames[n] = relicName;
                        CharacterInfo.ItemCandidates.RegisterRelicInBox(n, relicNames[n]);
                    }
                    Log.Info(LogTags.Relic, "상자의 ({0})번째 유물 후보({1})를 뽑습니다.", n + 1, relicNames[n].ToLogString());
                }
            }

            return relicNames;
        }

        private RewardBoxRelic SpawnRewardBoxRelic(Transform parent)
        {
            // Spawns the "RewardBoxRelic" prefab under the given point; the caller checks the
            // result for null.
            return ResourcesManager.SpawnPrefab<RewardBoxRelic>("RewardBoxRelic", parent);
        }

        /// <summary>
        /// 보상상자 안에 선택하지 않은 유물을 삭제합니다.
        /// </summary>
        private void DespawnRewardRelics(RelicNames relicName)
        {
            // Nothing happens for an empty or invalid list, or when the relic is not one of this
            // box's candidates.
            if (!_rewardRelics.IsValid())
            {
                return;
            }
            if (!_rewardRelics.Exists(relic => relic.RelicName == relicName))
            {
                return;
            }

            Log.Info(LogTags.Relic, "보상상자에 속한 보상 유물이 파괴되었습니다. 선택하지 않은 다른 후보를 삭제합니다.");

            for (int i = 0; i < _rewardRelics.Count; i++)
            {
                // Every candidate with a different name is despawned; entries sharing the
                // destroyed relic's name are kept.
                if (_rewardRelics[i].RelicName != relicName)
                {
                    _rewardRelics[i].DespawnByDeselect();
                }
            }
        }

        #endregion RewardBox Relic

        #region RewardBox Item

        /// <summary>
        /// Soul gem counterpart of _rewardRelics, filled by SpawnRewardSoulGems.
        /// </summary>
        private readonly System.Collections.Generic.List<RewardSoulGem> _rewardSoulGems
            = new System.Collections.Generic.List<RewardSoulGem>();

        public void SpawnRewardSoulGems()
        {
            _rewardSoulGems.Clear();
            SoulGemNames[] soulGemNames = SetupSoulGemCandidateNames();
            // Same slot scheme as the relics: slot n gets candidate n and index n.
            for (int n = 0; n < ItemPoints.Length; n++)
            {
                var itemItem = SpawnRewardSoulGem(ItemPoints[n]);
                if (itemItem == null)
                {
                    continue;
                }

                itemItem.localPosition = Vector3.zero;
                itemItem.Setup(n, soulGemNames[n]);
                _rewardSoulGems.Add(itemItem);
            }

            GameApp.Instance.SaveGameData();
        }

        private SoulGemNames[] SetupSoulGemCandidateNames()
        {
            var soulGemNames = new SoulGemNames[3];

            if (CharacterInfo.ItemCandidates.ContainsSoulGemsInBox())
            {
                for (int n = 0; n < 3; ++n)
                {
                    soulGemNames[n] = CharacterInfo.ItemCandidates.FindSoulGemInBox(n);
                    Log.Info(LogTags.SoulGem, "미리 등록된 상자의 ({0})번째 영혼 보석 후보({1})를 불러옵니다.",
                        n + 1, soulGemNames[n].ToLogString());
                }
            }
            else
            {
                // One call returns all picks; when it returns fewer than three, the missing slots
                // are neither registered nor logged.
                var allNames = VItemGenerator.PickSoulGemItems(IsAdvanced);
                for (int n = 0; n < 3; ++n)
                {
                    if (allNames.Length > n)
                    {
                        if (allNames[n] !=  SoulGemNames.None)
                        {
                            soulGemNames[n] = allNames[n];
                            CharacterInfo.ItemCandidates.RegisterSoulGemInBox(n, soulGemNames[n]);
                        }
                        Log.Info(LogTags.SoulGem, "상자의 ({0})번째 영혼 보석 후보({1})를 뽑습니다.", n + 1, soulGemNames[n].ToLogString());
                    }                    
                }
            }

            return soulGemNames;
        }

        private RewardSoulGem SpawnRewardSoulGem(Transform parent)
        {
            return ResourcesManager.SpawnPrefab<RewardSoulGem>("RewardSoulGem", parent);
        }

        #endregion RewardBox Item

        #region RewardBox Selected

        /// <summary>
        /// -1 means nothing selected yet; SelectItem stores the chosen index and the destroy
        /// handler stores 999.
        /// </summary>
        private int _selectedIndex = -1;

        private void SelectItem(int index)
        {
            // Proceeds only while the value is -1 or 0 and differs from index: from -1, selecting
            // 2 goes ahead and stores 2, after which any further call is refused, and 999 refuses
            // as well.
            if (_selectedIndex <= 0 && _selectedIndex != index)
            {
                _selectedIndex = index;
                // Currency rewards have no candidates, so for them only the field is updated.
                switch (RewardType)
                {
                    case RewardTypes.SoulGem:
                    case RewardTypes.AdvancedSoulGem:
                        SelectSoulGem(index);
                        break;
                    case RewardTypes.Relic:
                    case RewardTypes.AdvancedRelic:
                        SelectRelic(index);
                        break;
                    default:
                        break;
                }
            }
        }

        private void SelectRelic(int index)
        {
            if (_rewardRelics.IsValid())
            {
                // The index is compared with list position: the matching entry is taken and every
                // other one is despawned.
                for (int n = 0; n < _rewardRelics.Count; n++)
                {
                    if (index != n)
                    {
                        _rewardRelics[n].DespawnByDeselect();
                    }
                    else
                    {
                        _rewardRelics[n].TakeItem();
                    }
                }
            }
        }

        private void SelectSoulGem(int index)
        {
            if (_rewardSoulGems.IsValid())
            {
                // Same rule as SelectRelic, applied to soul gems.
                for (int n = 0; n < _rewardSoulGems.Count; n++)
                {
                    if (index != n)
                    {
                        _rewardSoulGems[n].DespawnByDeselect();
                    }
                    else
                    {
                        _rewardSoulGems[n].TakeItem();
                    }
                }
            }
        }

        /// <summary>
        /// Every relic whose slot is not the selected index is released back into the candidate
        /// pool.
        /// </summary>
        private void RegisterDroppable()
        {
            // With _selectedIndex still -1 no position matches, so every listed relic is
            // registered.
            for (int n = 0; n < _rewardRelics.Count; n++)
            {
                if (n != _selectedIndex)
                {
                    Singleton<RelicCollectionManager>.Instance.RegisterCandidate(_rewardRelics[n].RelicName);
                }
            }
        }

        #endregion RewardBox Selected

        protected override void OnCollision()
        {
            base.OnCollision();
            if (MonsterWave != null)
            {
                // The wave's completion calls Unlock, which is what lets TryOperate get past the
                // IsLocked check.
                MonsterWave.RegisterCompleteEvent(Unlock);
            }
        }
    }
}
