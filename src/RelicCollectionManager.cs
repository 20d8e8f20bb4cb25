using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine.Events;

namespace ObmeRix
{
    /// <summary>
    /// 인게임에 등장한 유물을 등록/관리하는 컬렉션 매니저.
    /// 캐릭터를 생성하면 캐릭터별 유물 후보 목록을 초기화 합니다.
    /// 적이 드랍하는 유물로 선정된 유물은 드랍한 유물 목록에 포함시켜, 플레이어가 없을 경우 후보 목록에 추가해 관리합니다.
    /// </summary>
    public class RelicCollectionManager : Singleton<RelicCollectionManager>
    {
        /// <summary>
        /// _dropedRelics holds relics spawned in the world and not yet taken. _relicCandidates is
        /// the pool that PickDroppable draws from. RegisterDropRelic and RegisterCandidate keep
        /// each name in a list at most once.
        /// </summary>
        private List<RelicNames> _dropedRelics = new List<RelicNames>();
        private List<RelicNames> _relicCandidates = new List<RelicNames>();

        private VCharacter CharacterInfo
        {
            get
            {
                // Read again on every access and may be null when no character is selected. Each
                // use below checks for that.
                return GameApp.GetSelectedCharacter();
            }
        }

        /// <summary>
        /// 인게임에 등장한 유물을 드랍유물 목록에 등록시킵니다.
        /// </summary>
        public void RegisterDropRelic(RelicNames relicName)
        {
            if (!_dropedRelics.Contains(relicName))
            {
                _dropedRelics.Add(relicName);
                Log.Info(LogTags.Relic, "[Manager] 드랍된 유물({0})을 등록합니다.", relicName.ToLogString());
            }
        }

        /// <summary>
        /// 인게임에 등장했지만, 등록되지 않은 유물을 드랍유물 목록에 해제시킵니다.
        /// </summary>
        public void UnregisterDropRelic(RelicNames relicName)
        {
            // A drop that is unregistered goes back to the candidate pool, so an untaken relic can
            // drop again.
            if (_dropedRelics.Contains(relicName))
            {
                _dropedRelics.Remove(relicName);

                // 드랍 유물 목록에서 제거된 유물은 유물 후보 목록에 포함시킵니다.
                RegisterCandidate(relicName);
                Log.Info(LogTags.Relic, "[Manager] 드랍된 유물({0})을 등록 해제합니다.", relicName.ToLogString());
            }
        }

        /// <summary>
        /// 드랍 유물 목록에 남아있는 모든 유물을 해제 시킵니다.
        /// </summary>
        public void ClearDropedRelics()
        {
            if (_dropedRelics != null)
            {
                // Walks backwards because UnregisterDropRelic removes the current entry. Going
                // forward would skip every other relic.
                for (int i = _dropedRelics.Count - 1; i >= 0; i--)
                {
                    this.UnregisterDropRelic(_dropedRelics[i]);
                }
            }
        }

        //유물 후보 목록에 추가되는 후보는 아래와 같습니다.
        // 1.현재 캐릭터 보유 중인 유물 목록에 포함되지 않은 모든 유물.
        // 2.인게임 플래이 중 드랍되었지만, 얻지 않은 유물.

        /// <summary>
        /// 모든 유물을 후보 목록으로 등록 함으로써, 지정된 보스전에서 나타날 드랍 유물로 선정될 여지가 있도록 합니다.
        /// (인게임에 등장한 유물들은 드랍 유물 목록에 등록되며, 등록된 유물들이 하나씩 빠지는 경우 이 목록에 자동으로 추가됩니다.)
        /// </summary>
        public void RegisterAllCandidates()
        {
            // 후보 목록에 남아있는 경우 지우지 않고 추가하도록 합니다.
            if (_relicCandidates == null)
            {
                _relicCandidates = new List<RelicNames>();
            }

            // The pool is rebuilt only when empty. A non-empty pool keeps its entries and is only
            // filtered below.
            if (_relicCandidates.Count == 0)
            {
                // With no selected character, acquirability is checked against Baldur.
                CharacterNames characterName = CharacterInfo != null ? CharacterInfo.Name : CharacterNames.Baldur;

                foreach (RelicNames relicName in TSEnumEx.GetValues<RelicNames>(false))
                {
                    RelicData relicData = JsonDataManager.FindRelicDataClone(relicName);
                    if (relicData.IsValid() && !relicData.IsBlock && relicData.ContainsAcquirable(characterName))
                    {
                        _relicCandidates.Add(relicName);
                        Log.Progress(LogTags.Relic, "[Manager] 드랍할 수 있는 유물({0}, {1}, {2})을 등록합니다.",
                            relicData.Name.ToLogString(), relicData.Grade.ToLogString(), relicData.Synergies.GetString());
                    }
                }

                Log.Info(LogTags.Relic, "[Manager] 드랍할 수 있는 모든 유물을 등록합니다. 유물 개수({0})", _relicCandidates.Count);
            }

            // 후보 목록에서 이미 얻은 유물과 버린 유물을 제거 합니다.
            if (CharacterInfo != null)
            {
                // Also runs when the pool was not rebuilt. Relics the character holds, or keeps in
                // ItemCandidates, are removed from the pool either way.
                CharacterInfo.Relic.ExcludeRelics(ref _relicCandidates);
                CharacterInfo.ItemCandidates.ExcludeRelics(ref _relicCandidates);
            }
        }

        /// <summary>
        /// 지정한 유물들을 후보 목록으로 등록합니다.
        /// </summary>
        public void RegisterCandidates(RelicNames[] relicNames)
        {
            if (relicNames.IsValidArray())
            {
                foreach (RelicNames relicName in relicNames)
                {
                    RegisterCandidate(relicName);
                }
            }
        }

        /// <summary>
        /// 지정한 유물을 후보 목록으로 등록합니다.
        /// </summary>
        public void RegisterCandidate(RelicNames relicName)
        {
            // None is never stored, so PickDroppable can use None to mean "nothing found".
            if (relicName == RelicNames.None)
            {
                return;
            }

            if (_relicCandidates.Contains(relicName))
            {
                return;
            }

            _relicCandidates.Add(relicName);
            Log.Info(LogTags.Relic, "[Manager] 드랍할 수 있는 유물에 ({0})를 추가합니다. 유물 개수({1})",
                relicName.ToLogString(), _relicCandidates.Count);
        }

        /// <summary>
        /// 유물 후보 묶음에서 지정한 유물을 제거합니다.
        /// </summary>
        public void UnregisterCandidate(RelicNames relicName)
        {
            if (relicName == RelicNames.None)
            {
                return;
            }

            // Remove returns false for a name not in the pool. Nothing is logged then.
            if (!_relicCandidates.Remove(relicName))
            {
                return;
            }

            Log.Info(LogTags.Relic, "[Manager] 드랍할 수 있는 유물에 ({0})를 삭제합니다. 유물 개수({1})",
                relicName.ToLogString(), _relicCandidates.Count);
        }

        /// <summary>
        /// 유물 후보 묶음을 초기화 합니다.
        /// </summary>
        public void ClearCandidates()
        {
            _relicCandidates.Clear();
            Log.Info(LogTags.Relic, "[Manager] 드랍할 수 있는 유물을 초기화합니다. 유물 개수({0})", _relicCandidates.Count);
        }

        /// <summary>
        /// 후보 목록에서 지정된 등급에 해당되는 유물을 뽑습니다.
        /// </summary>
        public RelicNames PickDroppable(GradeNames gradeName)
        {
            // The picked relic leaves the pool, so it cannot be picked again until it returns
            // through UnregisterDropRelic or RegisterCandidate.
            RelicNames newRelicName = ForcePickDroppable(gradeName);
            if (newRelicName != RelicNames.None)
            {
                // 유물 드랍 목록에 포함된 유물은 유물 목록에서 제거합니다.
                UnregisterCandidate(newRelicName);
                Log.Info(LogTags.Relic, "[Manager] 드랍할 수 있는 유물({0})을 뽑습니다.", newRelicName.ToLogString());
            }
            return newRelicName;
        }

        private RelicNames ForcePickDroppable(GradeNames gradeName)
        {
            RelicNames newRelicName = PickDroppableByGrade(gradeName);
            if (newRelicName != RelicNames.None)
            {
                return newRelicName;
            }

            // Falls back to the grades with values 1 to 4 in ascending order, skipping the one
            // requested. If grade 3 is empty, it tries 1, then 2, then 4.
            for (int i = 1; i < 5; i++)
            {
                var toGrade = i.ToEnum<GradeNames>();
                if (toGrade != gradeName)
                {
                    newRelicName = PickDroppableByGrade(toGrade);
                    if (newRelicName != RelicNames.None)
                    {
                        return newRelicName;
                    }
                }
            }
            // Only reached when the pool has no relic of any of those grades, including an empty
            // pool.
            return RelicNames.None;
        }

        private RelicNames PickDroppableByGrade(GradeNames gradeName)
        {
            List<RelicNames> pickables = new List<RelicNames>();

            for (int i = 0; i < _relicCandidates.Count; i++)
            {
                var relicInfo = JsonDataManager.FindRelicDataClone(_relicCandidates[i]);
                if (relicInfo.Grade == gradeName)
                {
                    pickables.Add(relicInfo.Name);
                }
            }

            if (pickables.Count == 0)
            {
                return RelicNames.None;
            }

            // A single match is returned without drawing a random number.
            if (pickables.Count == 1)
            {
                return pickables[0];
            }

            int index = TSRandomEx.Range(0, pickables.Count);
            return pickables[index];
        }

        // 유물 습득/교체/버리기/팝업 등록은 RelicCollectionManager에서 맡아서 처리

        /// <summary>
        /// 캐릭터가 지정한 유물을 인벤토리에 장착합니다.
        /// </summary>
        public bool TryTakeRelic(RelicNames relicName)
        {
            if (CharacterInfo != null)
            {
                var relicSlotIndex = CharacterInfo.Relic.GetDropableCharacterRelicSlotIndex();
                if (TryTakeRelic(relicName, relicSlotIndex))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 캐릭터가 지정한 유물을 지정한 슬롯에 장착합니다.
        /// </summary>
        private bool TryTakeRelic(RelicNames relicName, int slotIndex)
        {
            if (CharacterInfo == null)
            {
                return false;
            }

            // If the slot cannot take the relic, nothing below runs and the candidate pool is left
            // as it was.
            if (!CharacterInfo.Relic.TryAddRelic(relicName, slotIndex))
            {
                return false;
            }

            VRelic vRelic = new VRelic();
            vRelic.Setup(relicName);
            CharacterInfo.Relic.RegisterRelic(vRelic, slotIndex);
            // Data is applied and synergies are refreshed only after registering, so the new relic
            // counts toward its synergies.
            CharacterInfo.Relic.ApplyRelicDataToCharacter(vRelic);
            CharacterInfo.Relic.RefreshSynergySkills();

            RefreshCharacterItemsPopup();

            // A taken relic leaves the pool so it cannot drop again.
            UnregisterCandidate(relicName);
            GlobalEvent<RelicNames>.Send(GlobalEventType.ITEM_RELIC_TAKE, vRelic.Name);
            return true;
        }

        /// <summary>
        /// 캐릭터가 장착중인 유물을 버립니다.
        /// </summary>
        public void ThrowGroundRelic(RelicNames relicName)
        {
            // This does not take the relic out of its slot. SwapRelic calls UnregisterRelic before
            // calling this.
            if (CharacterInfo == null)
            {
                return;
            }
            if (!JsonDataManager.FindRelicDataClone(relicName).IsValid())
            {
                return;
            }

            Log.Info(LogTags.Relic, "[Manager] 드랍 유물({0}) 오브젝트를 생성합니다.", relicName.ToLogString());
            Resource.ResourcesManager.SpawnDropRelic(relicName);

            CharacterInfo.Skill.RemoveRelicSkill(relicName);
            CharacterInfo.Relic.RefreshSynergySkills();

            GlobalEvent<RelicNames>.Send(GlobalEventType.ITEM_RELIC_THROW, relicName);
        }

        /// <summary>
        /// 캐릭터가 오브젝트 유물을 획득하려할 때, 보유유물과 교체합니다.
        /// </summary>
        public void SwapRelic(VRelic oldRelicInfo, RelicNames newRelicName)
        {
            if (CharacterInfo == null || oldRelicInfo == null)
            {
                return;
            }

            Log.Info(LogTags.Relic, "[Manager] 유물을 교체합니다. In:{0}, Out:{1}", newRelicName.ToLogString(), oldRelicInfo.Name.ToLogString());

            // The slot index is captured before unregistering, so the new relic goes into the slot
            // the old one used.
            int slotIndex = oldRelicInfo.SlotIndex;
            CharacterInfo.Relic.UnregisterRelic(oldRelicInfo);

            TryTakeRelic(newRelicName, slotIndex);
            // This runs after the new relic is applied, so the synergy refresh inside
            // ThrowGroundRelic covers both the removal and the addition.
            ThrowGroundRelic(oldRelicInfo.Name);
        }

        /// <summary>
        /// 캐릭터가 오브젝트 유물을 획득하려할 때, 유물 변경 팝업을 보여줍니다.
        /// </summary>
        public void SpawnRelicChangePopup(RelicNames relicName, UnityAction<bool> onDespawn)
        {
            UIPopup popup = XStaticBehaiour<UIManager>.Instance.PopupManager.SpawnCenterPopup(UIPopupNames.CharacterRelicChange, onDespawn);
            if (popup != null)
            {
                UICharacterRelicChangePopup characterRelicChangePopup = popup as UICharacterRelicChangePopup;

                Log.Info(LogTags.Relic, "[Manager] 획득하려는 유물({0})의 교체 팝업을 생성합니다.", relicName.ToLogString());
                characterRelicChangePopup.Setup(relicName);
            }
        }

        private void RefreshCharacterItemsPopup()
        {
            UICharacterItemPopup itemsPopup = XStaticBehaiour<UIManager>.Instance.PopupManager.GetPopup(UIPopupNames.Inventory) as UICharacterItemPopup;
            // If the inventory popup is not returned as a UICharacterItemPopup, no refresh
            // happens.
            itemsPopup?.RefreshItems();
        }
    }
}
