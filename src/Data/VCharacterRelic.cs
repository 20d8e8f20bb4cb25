/*
 * Holds a character's relic slots, its bonus synergy counts, a preview relic and the list of
 * relics ever acquired. It turns these into player stats and skills. Slots live in MyRelics,
 * indexed by slot number. TryAddRelic only validates a placement and RegisterRelic then fills the
 * slot. Synergy totals are rebuilt on demand: each equipped relic's RelicData.Synergies counts one
 * per synergy, and the stored bonus counts are added on top. RefreshSynergySkills compares those
 * totals with each synergy's activation tiers to learn or remove skills. It runs again whenever
 * the bonus counts change. OnLoadGameData must run after deserialization, before the rest is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// 캐릭터의 유물 정보
    /// </summary>
    [Serializable]
    public class VCharacterRelic
    {
        /// <summary>
        /// Slot array indexed by slot number; null entries are empty slots, and each stored relic's
        /// SlotIndex matches its position.
        /// </summary>
        public VRelic[] MyRelics;

        /// <summary>
        /// Bonus synergy counts keyed by RelicSynergyNames.ToString(), converted back with ToEnum
        /// where read; they are added on top of the counts derived from equipped relics.
        /// </summary>
        public Dictionary<string, int> AdditionalSynergyCounts;

        /// <summary>
        /// Relic shown as a candidate; FindRelicSynergyCount(synergy, ignore) counts its synergies
        /// as if it were equipped.
        /// </summary>
        public RelicNames PreviewRelicName;

        public List<string> Acquired; // 최초 획득한 유물 이름 리스트

        /// <summary>
        /// Restores state after deserialization: each relic rebuilds its enum name and options, and
        /// collections missing from saved data are created. The preview is always cleared, so it
        /// does not survive a reload.
        /// </summary>
        public void OnLoadGameData()
        {
            // 내 유물 정보
            if (MyRelics != null)
            {
                for (int i = 0; i < MyRelics.Length; i++)
                {
                    MyRelics[i]?.OnLoadGameData();
                }
            }

            // 추가 유물 조화 갯수 사전
            if (AdditionalSynergyCounts == null)
            {
                AdditionalSynergyCounts = new Dictionary<string, int>();
            }

            // 최초 획득한 유물 리스트
            if (Acquired == null)
            {
                Acquired = new List<string>();
            }

            // 미리보기 유물 정보 초기화
            PreviewRelicName = RelicNames.None;
        }

        /// <summary>
        /// True only when the index is below the array length and that slot holds a relic; a
        /// negative index is not guarded here, which is why TryAddRelic range-checks first.
        /// </summary>
        private bool Contains(int slotIndex)
        {
            if (MyRelics != null && MyRelics.Length > slotIndex)
            {
                if (MyRelics[slotIndex] != null)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Linear scan by relic name, skipping empty slots.
        /// </summary>
        private bool Contains(RelicNames relicName)
        {
            if (MyRelics != null)
            {
                for (int i = 0; i < MyRelics.Length; i++)
                {
                    if (MyRelics[i] != null && MyRelics[i].Name == relicName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// 캐릭터의 유물 정보 찾기
        /// </summary>
        [CanBeNull]
        public VRelic Find(SID relicSID)
        {
            // Returns the first slot whose relic has the given SID, or null when none matches or
            // MyRelics is null.
            if (MyRelics != null)
            {
                for (int i = 0; i < MyRelics.Length; i++)
                {
                    if (MyRelics[i] != null && MyRelics[i].SID == relicSID)
                    {
                        return MyRelics[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 캐릭터의 유물 정보 찾기
        /// </summary>
        [CanBeNull]
        public VRelic Find(RelicNames relicName)
        {
            // Returns the first slot whose relic has the given name; the add checks keep names
            // unique, so there is at most one match.
            if (MyRelics != null)
            {
                for (int i = 0; i < MyRelics.Length; i++)
                {
                    if (MyRelics[i] != null && MyRelics[i].Name == relicName)
                    {
                        return MyRelics[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 장착한 유물 정보들 반환
        /// </summary>
        public VRelic[] GetMyRelics(RelicNames ignoreRelicName = RelicNames.None)
        {
            // Builds a fresh array with empty slots dropped, so callers can index results without
            // null checks; the result may be empty but is never null.
            List<VRelic> myRelicList = new List<VRelic>();

            if (DataValidator.IsValid(MyRelics))
            {
                for (int i = 0; i < MyRelics.Length; ++i)
                {
                    // With the default None nothing is skipped, because every stored relic holds a
                    // real name after the add checks.
                    if (MyRelics[i] != null && MyRelics[i].Name != ignoreRelicName)
                    {
                        myRelicList.Add(MyRelics[i]);
                    }
                }
            }

            return myRelicList.ToArray();
        }

        /// <summary>
        /// 드랍할 수 있는 유물 리스트에서 소지하고 있는 유물을 제외합니다.
        /// </summary>
        public void ExcludeRelics(ref List<RelicNames> relicList)
        {
            // Removes each owned relic's name from the caller's drop pool in place; List.Remove
            // drops only the first occurrence, so a name listed twice in the pool keeps one copy.
            if (MyRelics != null)
            {
                for (int i = 0; i < MyRelics.Length; i++)
                {
                    var info = MyRelics[i];
                    if (info == null)
                    {
                        continue;
                    }

                    if (relicList.Contains(info.Name))
                    {
                        relicList.Remove(info.Name);
                        Log.Info(LogTags.Relic, "드랍할 수 있는 유물에 소지한 유물({0})을 삭제합니다.", info.Name.ToLogString());
                    }
                }
            }
        }

        /// <summary>
        /// 미리보기 유물 설정
        /// </summary>
        /// <param name="previewRelicName">미리보기 유물 이름</param>
        public void SetPreview(RelicNames previewRelicName)
        {
            // Only records the name; synergy strings pick it up later through
            // FindRelicSynergyCount.
            Log.Info(LogTags.Relic, "[GameData] 미리보기 유물(" + previewRelicName.ToLogString() + ")을 설정합니다.");
            PreviewRelicName = previewRelicName;
        }

        /// <summary>
        /// 미리보기 유물 정보를 없음으로 변경합니다.
        /// </summary>
        public void ResetPreviewRelic()
        {
            Log.Info(LogTags.Relic, "[GameData] 미리보기 유물(" + PreviewRelicName.ToLogString() + ")을 초기화합니다.");
            PreviewRelicName = RelicNames.None;
        }

        /// <summary>
        /// 유물 능력치를 갱신합니다.
        /// </summary>
        public void RefreshRelicStats()
        {
            // Re-applies stats and skills of every slot; ApplyRelicDataToCharacter ignores empty
            // slots.
            for (int i = 0; i < MyRelics.Length; i++)
            {
                ApplyRelicDataToCharacter(MyRelics[i]);
            }
        }

        /// <summary>
        /// Only validates; nothing is stored. Checks run in this order: unset name, duplicate name,
        /// slot out of range, occupied slot. The range test must come before Contains(int), which
        /// would index the array with a negative value.
        /// </summary>
        public bool TryAddRelic(RelicNames relicName, int slotIndex)
        {
            if (relicName == RelicNames.None)
            {
                Log.Error("[GameData] 설정되지 않은 유물 정보를 게임 데이터에 저장할 수 없습니다.");
                return false;
            }

            if (Contains(relicName))
            {
                Log.Warning(LogTags.Relic, "[GameData] 같은 이름을 가진 유물 정보(" + relicName.ToLogString() + ")를 게임 데이터에 저장할 수 없습니다.");
                return false;
            }

            if (slotIndex < 0 || slotIndex >= MyRelics.Length)
            {
                Log.Warning(LogTags.Relic, $"[GameData] 슬롯 인덱스({slotIndex})가 범위를 초과했습니다. 유물 정보({relicName.ToLogString()})를 게임 데이터에 저장할 수 없습니다.");
                return false;
            }

            if (Contains(slotIndex))
            {
                Log.Warning(LogTags.Relic, "[GameData] 같은 슬롯 인덱스를 가진 유물 정보(" + relicName.ToLogString() + ")를 게임 데이터에 저장할 수 없습니다. 기존 유물:" + MyRelics[slotIndex].Name.ToLogString());
                return false;
            }

            return true;
        }

        /// <summary>
        /// 캐릭터 유물 정보를 리스트에 등록합니다.
        /// </summary>
        public void RegisterRelic(VRelic relicInfo, int slotIndex)
        {
            // SetSlotIndex only takes effect when the relic's SlotIndex is negative, as after
            // Setup or ResetSlotIndex; otherwise the relic keeps its old index while it is placed
            // in this slot.
            relicInfo.SetSlotIndex(slotIndex);
            // Stats and skills are not applied here; ApplyRelicDataToCharacter does that
            // separately.
            MyRelics[slotIndex] = relicInfo;

            // # 이펙트
            // 이펙트 메세지
            ItemNames itemName = relicInfo.Name.ToString().ConvertTo<ItemNames>();
            // The relic's enum name is matched against ItemNames by string; a relic with no
            // matching item shows no pickup message.
            if (itemName != ItemNames.None)
            {
                UIManager.Instance.SpawnItemMessage(itemName, null);
            }

            // 최초 획득한 유물 리스트에 등록
            RegisterAcquiredRelic(relicInfo.Name);

            Log.Info(LogTags.Relic, "[GameData] 새로운 유물[{0}(SID:{1})]을 장착합니다.", relicInfo.Name.ToLogString(), relicInfo.SID.ToSelectString());
        }

        /// <summary>
        /// 캐릭터의 유물 리스트에서 SID에 해당하는 유물 정보 삭제
        /// </summary>
        public void UnregisterRelic([NotNull] SID relicSID)
        {
            // Looks the relic up by SID first so a stale SID only logs an error instead of
            // touching the array.
            VRelic info = Find(relicSID);
            if (info != null)
            {
                UnregisterRelic(info);
            }
            else
            {
                Log.Error($"[GameData] 삭제하려는 유물의 정보(SID:{relicSID})가 올바르지 않습니다. 유물을 장착 해제할 수 없습니다.");
            }
        }

        /// <summary>
        /// 유물을 장착 해제합니다.
        /// </summary>
        public void UnregisterRelic(VRelic relicInfo)
        {
            // 데이터 정보 제거
            MyRelics[relicInfo.SlotIndex] = null;
            // The slot is cleared using SlotIndex before it is reset to -1; reversing the two
            // steps would index the array with -1.
            relicInfo.ResetSlotIndex();

            // Only stats are removed; skills granted by the relic or its synergies stay until
            // RefreshSynergySkills or other code removes them.
            RemoveRelicStats(relicInfo);

            Log.Info(LogTags.Relic, "[GameData] 기존의 유물[" + relicInfo.Name.ToLogString() + "(SID:" + relicInfo.SID.ToSelectString() + ")]을 장착 해제합니다.");
        }

        // 최초 획득한 유물 리스트에 등록
        private void RegisterAcquiredRelic(RelicNames relicName)
        {
            // Names are kept as strings and added once; RemoveIngameData does not clear this list,
            // so it persists across runs.
            if (!Acquired.Contains(relicName.ToString()))
            {
                Acquired.Add(relicName.ToString());
                Log.Info(LogTags.Relic, "[GameData] 최초 획득한 유물({0})을 등록합니다.", relicName.ToLogString());
            }
        }

        /// <summary>
        /// 유물에 설정된 조화 기술을 갱신합니다.
        /// </summary>
        public void RefreshSynergySkills()
        {
            // Visits every synergy that has a bonus count or appears on an equipped relic. For
            // each one it recomputes the total and learns or removes that synergy's tier skills.
            RelicSynergyNames[] addedSynergies = GetAddedSynergies();

            if (!DataValidator.IsValidArray(addedSynergies))
            {
                return;
            }

            for (int i = 0; i < addedSynergies.Length; i++)
            {
                RelicSynergyData relicSynergyData = JsonDataManager.FindRelicSynergyDataClone(addedSynergies[i]);

                // Synergies without data are skipped, so their skills are left as they are.
                if (DataValidator.IsValid(relicSynergyData))
                {
                    int relicCount = GetSynergyCount(relicSynergyData.Name);
                    AddRelicSynergySkill(relicCount, relicSynergyData);
                }
            }
        }

        /// <summary>
        /// 캐릭터의 유물 정보에 설정된 조화를 중복 없이 리스트 형태로 반환합니다.
        /// </summary>
        /// <returns>유물 조화 리스트</returns>
        public RelicSynergyNames[] GetAddedSynergies()
        {
            // Bonus-count synergies come first; dictionary keys are unique, so they need no
            // duplicate check.
            List<RelicSynergyNames> synergyNameList = new List<RelicSynergyNames>();

            if (AdditionalSynergyCounts.IsValid())
            {
                string[] synergyNameStrings = AdditionalSynergyCounts.Keys.ToArray();

                for (int i = 0; i < synergyNameStrings.Length; i++)
                {
                    synergyNameList.Add(synergyNameStrings[i].ToEnum<RelicSynergyNames>());
                }
            }

            // Relic synergies are then appended only if absent. For example, bonus {A} plus relics
            // with [A,B] and [B,C] gives [A,B,C].
            VRelic[] relics = GetMyRelics();

            if (DataValidator.IsValid(relics))
            {
                for (int i = 0; i < relics.Length; i++)
                {
                    // 유물 정보 찾기
                    RelicData relicData = JsonDataManager.FindRelicDataClone(relics[i].Name);

                    if (DataValidator.IsValid(relicData))
                    {
                        // 유물에 설정된 조화 리스트
                        RelicSynergyNames[] synergies = relicData.Synergies.ToArray();

                        // 캐릭터의 유물 정보에 설정된 조화를 탐색하다가, 중복된 게 없으면 리스트에 추가
                        if (DataValidator.IsValidArray(synergies))
                        {
                            for (int j = 0; j < synergies.Length; j++)
                            {
                                if (!synergyNameList.Contains(synergies[j]))
                                {
                                    synergyNameList.Add(synergies[j]);
                                }
                            }
                        }
                    }
                }
            }

            return synergyNameList.ToArray();
        }

        /// <summary>
        /// 활성화된 조화의 갯수
        /// </summary>
        /// <returns>활성화된 조화의 갯수</returns>
        public int GetActivedSynergyCount()
        {
            // Counts per synergy: bonus counts seed the table, then each equipped relic adds one
            // per synergy it lists.
            Dictionary<RelicSynergyNames, int> synergyCountDic = new Dictionary<RelicSynergyNames, int>();

            // 추가된 조화 목록 담기
            if (AdditionalSynergyCounts.IsValid())
            {
                string[] array = AdditionalSynergyCounts.Keys.ToArray();
                for (int i = 0; i < array.Length; i++)
                {
                    RelicSynergyNames name = array[i].ToEnum<RelicSynergyNames>();
                    synergyCountDic.Add(name, AdditionalSynergyCounts[array[i]]);
                }
            }

            // 인게임 조화 갯수 체크
            VRelic[] relics = GetMyRelics(RelicNames.None); // 장착한 유물 정보들 반환
            if (relics != null)
            {
                for (int i = 0; i < relics.Length; i++)
                {
                    RelicData relicData = JsonDataManager.FindRelicDataClone(relics[i].Name);

                    if (relicData.IsValid())
                    {
                        RelicSynergyNames[] synergies = relicData.Synergies.ToArray();

                        if (DataValidator.IsValidArray(synergies))
                        {
                            for (int j = 0; j < synergies.Length; j++)
                            {
                                // Example: bonus A=1 and two relics each listing A gives A=3,
                                // which CheckActive then tests.
                                if (synergyCountDic.ContainsKey(synergies[j]))
                                {
                                    synergyCountDic[synergies[j]] += 1;
                                }
                                else
                                {
                                    synergyCountDic.Add(synergies[j], 1);
                                }
                            }
                        }
                    }
                }
            }

            // 활성화된 조화 갯수
            int activeCount = 0;

            // 조화 데이터 하나씩 체크해서 갯수 증가
            RelicSynergyNames[] relicSynergyNameArray = synergyCountDic.Keys.ToArray();
            // A synergy counts once toward the result however many of its tiers are met.
            for (int i = 0; i < relicSynergyNameArray.Length; i++)
            {
                RelicSynergyData relicSynergyData = JsonDataManager.FindRelicSynergyDataClone(relicSynergyNameArray[i]);
                if (relicSynergyData.IsValid())
                {
                    // The value for a synergy includes the count stored for it in
                    // AdditionalSynergyCounts.
                    if (relicSynergyData.CheckActive(synergyCountDic[relicSynergyNameArray[i]]))
                    {
                        activeCount++;
                    }
                }
            }

            return activeCount;
        }

        /// <summary>
        /// 유물 조화에 설정된 스킬을 캐릭터에게 추가
        /// </summary>
        private void AddRelicSynergySkill(int relicCount, RelicSynergyData relicSynergyData)
        {
            // Each index i pairs ActivatingCounts[i], the required count, with
            // ActivatingSkills[i], the skill it grants.
            if (!DataValidator.IsValidArray(relicSynergyData.ActivatingSkills))
            {
                return;
            }

            for (int i = 0; i < relicSynergyData.ActivatingCounts.Length; i++)
            {
                SkillNames skillName = relicSynergyData.ActivatingSkills[i];

                // 유물 조화 조건을 만족하면, 캐릭터에게 스킬을 추가
                if (relicSynergyData.ActivatingCounts[i] <= relicCount)
                {
                    AddSynergySkillToCharacter(skillName);

                    // Passes the 1-based tier number, so only meeting the tier at index 1 or
                    // beyond can complete the quest.
                    TryCompleteQuest(i + 1);
                }
                else
                {
                    // 만족하지 못한 유물 조화는 캐릭터에서 스킬을 제거
                    RemoveSynergySkillToCharacter(skillName);
                }
            }
        }

        /// <summary>
        /// Completes the quest once, when a tier of number 2 or higher is met and a profile is
        /// selected; later calls return early.
        /// </summary>
        private void TryCompleteQuest(int activeSynergyCount)
        {
            if (activeSynergyCount >= 2)
            {
                VProfile profile = GameApp.GetSelectedProfile();
                if (profile != null)
                {
                    if (profile.Quest.IsCompleted(QuestNames.HowToHandleArtifacts))
                    {
                        return;
                    }

                    profile.Quest.Complete(QuestNames.HowToHandleArtifacts);
                }
            }
        }

        /// <summary>
        /// Skips characters that already know the skill, so repeated refreshes do not learn it
        /// again.
        /// </summary>
        private void AddSynergySkillToCharacter(SkillNames skillName)
        {
            VCharacter character = GameApp.GetSelectedCharacter();
            if (character != null && !character.Skill.Contains(skillName))
            {
                Log.Info(LogTags.Relic, "[GameData] 유물 조화 기술(" + skillName.ToLogString() + ")을 추가합니다.");
                SkillData skillData = JsonDataManager.FindSkillDataClone(skillName);
                character.Skill.Learn(skillData);
            }
        }

        /// <summary>
        /// Removes the skill only if present, so unmet tiers are safe to process on every refresh.
        /// </summary>
        private void RemoveSynergySkillToCharacter(SkillNames skillName)
        {
            VCharacter character = GameApp.GetSelectedCharacter();
            if (character != null && character.Skill.Contains(skillName))
            {
                Log.Info(LogTags.Relic, "[GameData] 유물 조화 기술(" + skillName.ToLogString() + ")을 삭제합니다.");
                character.Skill.Remove(skillName);
            }
        }

        /// <summary>
        /// 전체 유물에서 유물 조화 갯수를 찾습니다.
        /// </summary>
        public int FindRelicSynergyCount(RelicSynergyNames relicSynergy)
        {
            // Counts equipped relics only; the preview relic and bonus counts are excluded.
            VRelic[] relics = GetMyRelics(RelicNames.None);

            return FindRelicSynergyCount(relics, relicSynergy);
        }

        /// <summary>
        /// 전체 유물에서 유물 조화 갯수를 찾습니다. 사용하지 않는 유물을 제외합니다.
        /// </summary>
        public int FindRelicSynergyCount(RelicSynergyNames relicSynergy, RelicNames ignoreRelicName)
        {
            // This overload also counts the preview relic, which makes it the one used for the
            // synergy activation strings.
            VRelic[] relics = GetMyRelics(ignoreRelicName);

            return FindRelicSynergyCount(relics, relicSynergy, PreviewRelicName);
        }

        /// <summary>
        /// 전체 유물에서 유물 조화 갯수를 찾습니다.
        /// </summary>
        private int FindRelicSynergyCount(VRelic[] relicrelics, RelicSynergyNames relicSynergy)
        {
            // Tallies every listed synergy over all given relics, then reads out the requested
            // one; relics without data add nothing.
            if (DataValidator.IsValid(relicrelics))
            {
                var synergyCount = new Dictionary<RelicSynergyNames, int>();

                for (int i = 0; i < relicrelics.Length; i++)
                {
                    RelicData data = JsonDataManager.FindRelicDataClone(relicrelics[i].Name);

                    if (DataValidator.IsValid(data))
                    {
                        AddSynergyCount(ref synergyCount, data);
                    }
                }

                // 찾는 유물 조화의 갯수를 반환합니다.
                //  찾지 못한 경우 0을 반환합니다.
                if (synergyCount.ContainsKey(relicSynergy))
                {
                    return synergyCount[relicSynergy];
                }
            }

            return 0;
        }

        /// <summary>
        /// 전체 유물에서 유물 조화 갯수를 찾습니다.
        /// </summary>
        private int FindRelicSynergyCount(VRelic[] relicrelics, RelicSynergyNames relicSynergy, RelicNames previewRelicName)
        {
            // Same tally as the two-argument version, plus one count per synergy of the preview
            // relic when it is set and has data.
            if (DataValidator.IsValid(relicrelics))
            {
                var synergyCount = new Dictionary<RelicSynergyNames, int>();

                for (int i = 0; i < relicrelics.Length; i++)
                {
                    RelicData data = JsonDataManager.FindRelicDataClone(relicrelics[i].Name);

                    if (DataValidator.IsValid(data))
                    {
                        AddSynergyCount(ref synergyCount, data);
                    }
                }

                // 미리보기 유물 조화 추가
                if (previewRelicName != RelicNames.None)
                {
                    RelicData previewRelicData = JsonDataManager.FindRelicDataClone(previewRelicName);
                    if (DataValidator.IsValid(previewRelicData))
                    {
                        AddSynergyCount(ref synergyCount, previewRelicData);
                    }
                }

                // 찾는 유물 조화의 갯수를 반환합니다.
                //  찾지 못한 경우 0을 반환합니다.
                if (synergyCount.ContainsKey(relicSynergy))
                {
                    return synergyCount[relicSynergy];
                }
            }

            return 0;
        }

        /// <summary>
        /// Adds one per entry in the relic's Synergies, so a synergy listed twice on one relic
        /// counts twice.
        /// </summary>
        private void AddSynergyCount(ref Dictionary<RelicSynergyNames, int> synergyCount, RelicData relicData)
        {
            if (DataValidator.IsValid(relicData))
            {
                for (int j = 0; j < relicData.Synergies.Length; j++)
                {
                    RelicSynergyNames synergyName = relicData.Synergies[j];
                    if (!synergyCount.ContainsKey(synergyName))
                    {
                        synergyCount.Add(synergyName, 1);
                    }
                    else
                    {
                        synergyCount[synergyName] += 1;
                    }
                }
            }
        }

        /// <summary>
        /// 유물 조화 활성 갯수를 텍스트로 반환합니다.
        /// </summary>
        public string GetSynergyActivatingCountString(RelicSynergyData synergyData)
        {
            // Uses None so no equipped relic is excluded.
            return GetSynergyActivatingCountString(synergyData, RelicNames.None);
        }

        /// <summary>
        /// 사용하지 않는 유물을 제외하고, 유물 조화 활성 갯수를 텍스트로 반환합니다.
        /// </summary>
        public string GetSynergyActivatingCountString(RelicSynergyData synergyData, RelicNames ignoreRelicName)
        {
            string value = "";

            // Supports one to three tiers; any other tier count yields an empty string.
            switch (synergyData.ActivatingCounts.Length)
            {
                case 1:
                    // A single tier with threshold 0 shows nothing.
                    if (synergyData.ActivatingCounts[0] != 0)
                    {
                        if (TryActivatingSynergy(synergyData.Name, synergyData.ActivatingCounts[0], ignoreRelicName))
                        {
                            value = StringColorTypes.Increase.ToColorValueString(synergyData.ActivatingCounts[0].ToString());
                        }
                        else
                        {
                            value = synergyData.ActivatingCounts[0].ToString();
                        }
                    }
                    break;

                case 2:
                    string str1 = synergyData.ActivatingCounts[0].ToString();
                    string str2 = synergyData.ActivatingCounts[1].ToString();

                    // Each threshold that the current total reaches is colored with Increase. With
                    // thresholds [2,4] and a total of 3, the first value is colored and the second
                    // stays plain.
                    if (TryActivatingSynergy(synergyData.Name, synergyData.ActivatingCounts[0], ignoreRelicName))
                    {
                        str1 = StringColorTypes.Increase.ToColorValueString(synergyData.ActivatingCounts[0].ToString());
                    }

                    if (TryActivatingSynergy(synergyData.Name, synergyData.ActivatingCounts[1], ignoreRelicName))
                    {
                        str2 = StringColorTypes.Increase.ToColorValueString(synergyData.ActivatingCounts[1].ToString());
                    }

                    value = $"{str1} | {str2}";
                    break;

                case 3:
                    string str3 = synergyData.ActivatingCounts[0].ToString();
                    string str4 = synergyData.ActivatingCounts[1].ToString();
                    string str5 = synergyData.ActivatingCounts[2].ToString();

                    if (TryActivatingSynergy(synergyData.Name, synergyData.ActivatingCounts[0], ignoreRelicName))
                    {
                        str3 = StringColorTypes.Increase.ToColorValueString(synergyData.ActivatingCounts[0].ToString());
                    }

                    if (TryActivatingSynergy(synergyData.Name, synergyData.ActivatingCounts[1], ignoreRelicName))
                    {
                        str4 = StringColorTypes.Increase.ToColorValueString(synergyData.ActivatingCounts[1].ToString());
                    }

                    if (TryActivatingSynergy(synergyData.Name, synergyData.ActivatingCounts[2], ignoreRelicName))
                    {
                        str5 = StringColorTypes.Increase.ToColorValueString(synergyData.ActivatingCounts[2].ToString());
                    }

                    value = $"{str3} | {str4} | {str5}";
                    break;
            }

            return value;
        }

        /// <summary>
        /// 유물 조화 활성 조건을 만족하는 지 확인합니다.
        /// </summary>
        private bool TryActivatingSynergy(RelicSynergyNames relicSynergy, int targetCount, RelicNames ignoreRelicName)
        {
            // Equipped relics minus the ignored one, plus the preview relic, plus the bonus count.
            // For example, 2 + 1 bonus = 3 meets a target of 3.
            int findCount = FindRelicSynergyCount(relicSynergy, ignoreRelicName);
            int addCount = GetAdditionalSynergyCount(relicSynergy);
            if (findCount + addCount >= targetCount)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 유물에 관련된 모든 데이터(능력치, 기술)을 더합니다.
        /// </summary>
        /// <param name="relicInfo">유물 인포</param>
        public void ApplyRelicDataToCharacter(VRelic relicInfo)
        {
            // Null slots are ignored, so whole slot arrays can be passed through
            // RefreshRelicStats.
            if (relicInfo != null)
            {
                Log.Info(LogTags.Relic, "[GameData] 유물(" + relicInfo.Name.ToLogString() + ")의 능력치 적용 프로세스를 실행합니다.");
                // Stats go to CharacterManager.Instance.Player, while skills go to
                // GameApp.GetSelectedCharacter(); they are separate lookups.
                AddRelicStats(relicInfo);
                AddRelicSkill(relicInfo);
            }
        }

        /// <summary>
        /// 유물에 관련된 능력치를 뺍니다.
        /// </summary>
        /// <param name="relicInfo">유물 인포</param>
        public void UnapplyRelicDataToCharacter(VRelic relicInfo)
        {
            // Only stats are taken off; skills added by AddRelicSkill are left on the character.
            if (relicInfo != null)
            {
                Log.Info(LogTags.Relic, "[GameData] 장착된 유물(" + relicInfo.Name.ToLogString() + ")의 능력치 적용해제 프로세스를 실행합니다.");
                RemoveRelicStats(relicInfo);
            }
        }

        /// <summary>
        /// 캐릭터에게 유물이 설정한 능력치를 추가
        /// </summary>
        /// <param name="relicInfo">유물 인포</param>
        private void AddRelicStats(VRelic relicInfo)
        {
            if (relicInfo.Name == RelicNames.None)
            {
                return;
            }

            // Without a spawned player the stats are skipped silently; they are not applied later
            // unless this runs again.
            if (CharacterManager.Instance.Player == null)
            {
                return;
            }

            // [능력치 추가] 선택된 유물에 설정된 능력치를 캐릭터에게 추가합니다.
            List<ItemOption> options = relicInfo.GetOptions();
            if (!DataValidator.IsValid(options))
            {
                Log.Warning(LogTags.Relic, "[GameData] 유물(" + relicInfo.Name.ToLogString() + ")에 설정된 능력치가 없습니다.");
                return;
            }

            // Each option with a real stat becomes a StatModifier, built from the option value and
            // the stat's configured modifier kind.
            for (int i = 0; i < relicInfo.GetOptionCount(); i++)
            {
                var option = relicInfo.FindOption(i);
                StatNames statName = option.Name;

                if (statName != StatNames.None)
                {
                    var statData = JsonDataManager.FindStatDataClone(statName);
                    if (DataValidator.IsValid(statData))
                    {
                        var mod = new StatModifier(option.Value, statData.Mod);

                        Log.Info(LogTags.Relic, "[GameData] 유물(" + relicInfo.Name.ToLogString() + ")에 설정된 능력치(" + statName.ToLogString() + "," + mod.GetValueString() + ")를 플레이어 캐릭터에게 추가합니다.");
                        CharacterManager.Instance.Player.Stat.Add(statData, mod);
                    }
                }
            }
        }

        /// <summary>
        /// Stats are removed by stat name and option object; unlike adding, no StatData lookup is
        /// done.
        /// </summary>
        private void RemoveRelicStats(VRelic relicInfo)
        {
            if (CharacterManager.Instance.Player == null)
            {
                Log.Warning(LogTags.Relic, $"[GameData] 플레이어 캐릭터에 유물 능력치를 삭제할 수 없습니다. 플레이어 캐릭터를 찾을 수 없습니다. 유물 SID : {relicInfo.SID}");
                return;
            }

            List<ItemOption> options = relicInfo.GetOptions();
            if (!DataValidator.IsValid(options))
            {
                Log.Warning(LogTags.Relic, "[GameData] " + relicInfo.Name.ToLogString() + ", 유물에 설정된 능력치가 없습니다.");
                return;
            }

            for (int i = 0; i < relicInfo.GetOptionCount(); i++)
            {
                StatNames statName = relicInfo.FindOption(i).Name;
                if (statName != StatNames.None)
                {
                    var option = relicInfo.FindOption(i);
                    Log.Info(LogTags.Relic, $"[GameData] 유물({relicInfo.Name.ToLogString()})에 설정된 능력치({statName.ToLogString()},{option.Value})를 플레이어 캐릭터에게서 삭제합니다.");
                    CharacterManager.Instance.Player.Stat.Remove(statName, option);
                }
            }
        }

        /// <summary>
        /// 캐릭터에게 유물이 등록한 스킬을 추가
        /// </summary>
        /// <param name="relicInfo">유물 인포</param>
        private void AddRelicSkill(VRelic relicInfo)
        {
            // The relic's static data lists the skills it grants; the relic adds nothing when that
            // data is missing.
            var relicData = JsonDataManager.FindRelicDataClone(relicInfo.Name);
            if (!DataValidator.IsValid(relicData))
            {
                return;
            }

            VCharacter character = GameApp.GetSelectedCharacter();
            if (character == null)
            {
                return;
            }

            for (int i = 0; i < relicData.RegisterSkills.Length; i++)
            {
                SkillNames skillName = relicData.RegisterSkills[i];
                var data = JsonDataManager.FindSkillDataClone(skillName);
                if (DataValidator.IsValid(data))
                {
                    // Skills already at or above max level are skipped, so repeated application
                    // cannot push a skill past its max level.
                    if (character.Skill.FindTotalLevel(skillName) >= data.MaxLevel)
                    {
                        continue;
                    }

                    Log.Info(LogTags.Relic, "[GameData] 유물(" + relicInfo.Name.ToLogString() + ")의 기술(" + skillName.ToLogString() + ")을 추가합니다.");
                    character.Skill.Learn(data);
                }
            }
        }

        /// <summary>
        /// 캐릭터의 유물 슬룻 중 비어 있는 슬룻 인덱스 반환
        /// </summary>
        public int GetDropableCharacterRelicSlotIndex()
        {
            // Returns the lowest empty slot index, or -1 when every slot is filled.
            List<int> indexList = new List<int>();

            for (int i = 0; i < MyRelics.Length; i++)
            {
                if (MyRelics[i] == null)
                {
                    indexList.Add(i);
                }
            }

            if (indexList.Count > 0)
            {
                Log.Info(LogTags.Relic, "[GameData] 캐릭터 유물 슬롯의 사용 가능한 인덱스(" + indexList[0].ToSelectString() + ")를 반환합니다.");
                return indexList[0];
            }

            return -1;
        }

        /// <summary>
        /// 유물 조화 갯수를 찾습니다. (추가 유물 조화 갯수 포함)
        /// </summary>
        /// <param name="synergyName">유물 조화 이름</param>
        /// <returns>유물 조화 갯수</returns>
        public int GetSynergyCount(RelicSynergyNames synergyName)
        {
            // The preview relic is not counted here, unlike in the activation strings.
            int relicCount = FindRelicSynergyCount(synergyName); // 아이템에 설정된 유물 조화 중, 함께 설정된 조화의 갯수
            int addCount = GetAdditionalSynergyCount(synergyName); // 설정된 유물 조화 갯수

            return relicCount + addCount;
        }

        /// <summary>
        /// 추가 유물 조화 갯수를 검색합니다.
        /// </summary>
        /// <param name="synergyName">유물 조화 이름</param>
        public int GetAdditionalSynergyCount(RelicSynergyNames synergyName)
        {
            string key = synergyName.ToString();

            // Synergies without a stored bonus count yield 0.
            if (AdditionalSynergyCounts.ContainsKey(key))
            {
                return AdditionalSynergyCounts[key];
            }

            return 0;
        }

        /// <summary>
        /// 유물 조화 갯수를 추가합니다.
        /// </summary>
        public void AddSynergyCount(RelicSynergyNames synergyName, int addCount = 1)
        {
            // Unknown synergies are ignored entirely, so no key is stored for them.
            RelicSynergyData relicSynergyData = JsonDataManager.FindRelicSynergyDataClone(synergyName);

            if (DataValidator.IsValid(relicSynergyData))
            {
                string key = synergyName.ToString();

                if (AdditionalSynergyCounts.ContainsKey(key))
                {
                    // The stored value is clamped to ActiveMaxCount. With 2 stored, 3 added and a
                    // max of 4, it becomes 4.
                    int additionalSynergyCount = Mathf.Min(AdditionalSynergyCounts[key] + addCount, relicSynergyData.ActiveMaxCount);
                    AdditionalSynergyCounts[key] = additionalSynergyCount;

                    Log.Info(LogTags.Relic,
                        "[GameData] 유물 조화(" + synergyName.ToLogString() + ")의 추가 유물 조화 갯수(+" + addCount.ToSelectString() +
                        ")를 추가합니다. 총합:" + additionalSynergyCount.ToSelectString());
                }
                else
                {
                    int additionalSynergyCount = Mathf.Min(addCount, relicSynergyData.ActiveMaxCount);
                    AdditionalSynergyCounts.Add(key, additionalSynergyCount);

                    Log.Info(LogTags.Relic,
                        "[GameData] 유물 조화(" + synergyName.ToLogString() + ")의 추가 유물 조화 갯수(+" + addCount.ToSelectString() +
                        ")를 추가합니다. 총합:" + additionalSynergyCount.ToSelectString());
                }

                // Tier skills are recomputed right away so the character matches the new total.
                RefreshSynergySkills();
            }
        }

        /// <summary>
        /// 유물 조화 갯수를 제거합니다.
        /// </summary>
        public void SubtractSynergyCount(RelicSynergyNames synergyName, int subCount)
        {
            var relicSynergyData = JsonDataManager.FindRelicSynergyDataClone(synergyName);
            if (DataValidator.IsValid(relicSynergyData))
            {
                string key = synergyName.ToString();

                // Synergies with no stored bonus are left alone.
                if (AdditionalSynergyCounts.ContainsKey(key))
                {
                    int originSynergyCount = AdditionalSynergyCounts[key];
                    // Floors at 0. With 2 stored and 5 subtracted the result is 0, and the key is
                    // removed so it no longer appears in GetAddedSynergies.
                    int processedSynergyCount = Mathf.Max(originSynergyCount - subCount, 0);

                    // An unchanged value skips both the store and the skill refresh.
                    if (originSynergyCount != processedSynergyCount)
                    {
                        if (processedSynergyCount == 0)
                        {
                            AdditionalSynergyCounts.Remove(key);
                        }
                        else
                        {
                            AdditionalSynergyCounts[key] = processedSynergyCount;
                        }

                        Log.Info(LogTags.Relic,
                            "[GameData] 유물 조화(" + synergyName.ToLogString() + ")의 유물 조화 갯수(" + (-subCount).ToErrorString() +
                            ")를 삭제합니다. 총합:" + processedSynergyCount.ToSelectString());
                        RefreshSynergySkills();
                    }
                }
            }
        }

        /// <summary>
        /// 유물에 관련된 인게임 데이터를 삭제
        /// </summary>
        public void RemoveIngameData()
        {
            Log.Info(LogTags.Relic, "[GameData] 유물에 관련된 인게임 데이터를 삭제합니다.");

            // The run's slots, bonus counts and preview are reset to nine empty slots; the
            // acquired list is kept.
            MyRelics = new VRelic[9];
            AdditionalSynergyCounts.Clear();
            PreviewRelicName = RelicNames.None;
        }

        #region 기본 데이터

        /// <summary>
        /// 기본 데이터 셋팅
        /// </summary>
        /// <returns>기본 유물 데이터</returns>
        public static VCharacterRelic CreateDefault()
        {
            // A fresh record with nine empty slots and empty collections; OnLoadGameData is not
            // needed for it.
            VCharacterRelic defaultRelic = new VCharacterRelic
            {
                MyRelics = new VRelic[9],
                AdditionalSynergyCounts = new Dictionary<string, int>(),
                Acquired = new List<string>(),
                PreviewRelicName = RelicNames.None
            };

            return defaultRelic;
        }

        #endregion 기본 데이터
    }
}
