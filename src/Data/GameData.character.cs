/*
 * Stores a character's skill entries and stage progression. Each enum field is paired with a
 * string copy, and the strings are what gets written to save data. VCharacterStage builds a run
 * layout by walking a fixed list of areas and choosing each area's stages from
 * ScriptableDataManager assets. It registers one VArea per area and one VStage per chosen stage,
 * in area order. Navigation methods read that layout relative to CurrentAreaName and
 * CurrentStageName, while MoveToStage is the one place that advances the position, records visits
 * and raises the reached treasure class. OnLoadGameData has to run after loading to rebuild the
 * non-serialized enum fields from their strings.
 */
using System.Collections.Generic;
using ObmeRix.Data.Game;
using ObmeRix.UserInterface;
using Newtonsoft.Json;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using ObmeRix.Equipment;
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data {
    /// <summary>
    /// Skill entry whose enum fields are not serialized. NameString and ActionNameString carry them
    /// through save data, so every setter here updates both halves together.
    /// </summary>
    [System.Serializable]
    public class VSkill {

        [System.NonSerialized]
        public SkillNames Name;
        [System.NonSerialized]
        public ActionNames ActionName;

        // 서버
        public int Level;

        // 직접 구입
        public int PurchasedLevel;

        /// <summary>
        /// String mirrors of Name and ActionName. ActionNameString stays null after construction
        /// until SetAction or ResetAction is called.
        /// </summary>
        public string NameString;
        public string ActionNameString;

        public VSkill(SkillNames skillName) {
            Name = skillName;
            NameString = skillName.ToString();
        }

        /// <summary>
        /// Call this after deserialization. It passes each saved string to ConvertTo for the
        /// matching enum field, because Name and ActionName themselves are NonSerialized.
        /// </summary>
        public void OnLoadGameData() {
            Name.ConvertTo<SkillNames>(NameString);
            ActionName.ConvertTo<ActionNames>(ActionNameString);
        }

        public void SetAction(ActionNames action) {
            ActionName = action;
            ActionNameString = action.ToString();
        }

        /// <summary>
        /// Clears the action. The string becomes empty rather than null, so a later reload hands
        /// ConvertTo an empty string.
        /// </summary>
        public void ResetAction() {
            ActionName = ActionNames.None;
            ActionNameString = string.Empty;
        }

        /// <summary>
        /// Combined level. For example, Level 3 from the server plus PurchasedLevel 2 gives 5.
        /// </summary>
        public int GetTotalLevel() {
            return Level + PurchasedLevel;
        }
    }

    /// <summary>
    /// Per-character stage layout and position. Areas and Stages hold the generated layout, and the
    /// current, previous, move-type and map-type enums are mirrored by the strings below, which are
    /// their saved form.
    /// </summary>
    [System.Serializable]
    public class VCharacterStage {

        public List<VArea> Areas = new List<VArea>();
        public List<VStage> Stages = new List<VStage>();

        [System.NonSerialized]
        public Stage.AreaNames CurrentAreaName;
        [System.NonSerialized]
        public Stage.StageNames CurrentStageName;
        [System.NonSerialized]
        public Stage.StageNames PrevStageName;
        [System.NonSerialized]
        public Stage.StageMoveTypes MoveType;
        [System.NonSerialized]
        public Stage.MapTypes MapType;

        public string CurrentAreaNameString;
        public string CurrentStageNameString;
        public string PrevStageNameString;
        public string MoveTypeString;
        public string MapTypeString;

        /// <summary>
        /// Enum-name strings of one-time stages already left. GetNextStageName and GetNextAreaName
        /// skip past any stage found in this list.
        /// </summary>
        public List<string> VisitedOneTimeStages = new List<string>();

        /// <summary>
        /// Highest treasure class reached. It starts at 1 and SetMaxReachedTreasureClass only ever
        /// raises it.
        /// </summary>
        public int MaxReachedTreasureClass = 1;

        /// <summary>
        /// Builds a new layout that starts in the prologue. Initialize(true) clears the lists and
        /// regenerates them.
        /// </summary>
        public static VCharacterStage CreateDefault() {
            var stageData = new VCharacterStage();
            stageData.Initialize(true);
            return stageData;
        }

        /// <summary>
        /// Rebuilds the enum fields from their saved strings, then cascades to every VArea and
        /// VStage. Both lists are null-checked before the cascade.
        /// </summary>
        public void OnLoadGameData() {
            CurrentAreaName.ConvertTo<Stage.AreaNames>(CurrentAreaNameString);
            CurrentStageName.ConvertTo<Stage.StageNames>(CurrentStageNameString);
            PrevStageName.ConvertTo<Stage.StageNames>(PrevStageNameString);
            MoveType.ConvertTo<Stage.StageMoveTypes>(MoveTypeString);
            MapType.ConvertTo<Stage.MapTypes>(MapTypeString);

            if (Areas != null) {
                for (int i = 0; i < Areas.Count; i++) {
                    Areas[i].OnLoadGameData();
                }
            }

            if (Stages != null) {
                for (int i = 0; i < Stages.Count; i++) {
                    Stages[i].OnLoadGameData();
                }
            }
        }

        /// <summary>
        /// Discards the existing layout and builds a new one. GenerateStage resets the current
        /// position, but VisitedOneTimeStages and MaxReachedTreasureClass keep their values.
        /// </summary>
        public void Initialize(bool toPrologue = false) {
            Areas.Clear();
            Stages.Clear();
            GenerateStage(toPrologue);

            Log.Info(LogTags.Stage, $"[GameData] 플레이어의 스테이지 정보를 초기화합니다.");
        }

        private void GenerateStage(bool toPrologue) {

            // Areas in play order. Slot 0 is replaced below, and this order becomes the order of
            // Areas, which prev/next navigation uses to cross into neighbouring areas.
            Stage.AreaNames[] areaNames = {
                Stage.AreaNames.None,
                Stage.AreaNames.GallatinForest,
                Stage.AreaNames.WitheredForestOfSpirit,
                Stage.AreaNames.GallatinCave,
                Stage.AreaNames.StolenMonastery,
                Stage.AreaNames.DeepForestCemetery,
                Stage.AreaNames.TempleOfLight,
                Stage.AreaNames.BlackPlateau,
                Stage.AreaNames.DarknessGraveyard
            };

            // The prologue start enters CliffshireWest by running. Otherwise the start is
            // Cliffshire at SourceOfSuccession, reached as a death on the outgame resurrection
            // map. PrevStageName and its string are not set here.
            if (toPrologue) {
                areaNames[0] = Stage.AreaNames.Prologue;
                CurrentAreaName = Stage.AreaNames.Prologue;
                CurrentStageName = Stage.StageNames.CliffshireWest;
                MoveType = Stage.StageMoveTypes.Run;
                MapType = Stage.MapTypes.Prologue;
            } else {
                areaNames[0] = Stage.AreaNames.Cliffshire;
                CurrentAreaName = Stage.AreaNames.Cliffshire;
                CurrentStageName = Stage.StageNames.SourceOfSuccession;
                MoveType = Stage.StageMoveTypes.Death;
                MapType = Stage.MapTypes.OutgameResurrection;
            }

            CurrentAreaNameString = CurrentAreaName.ToString();
            CurrentStageNameString = CurrentStageName.ToString();
            MoveTypeString = MoveType.ToString();
            MapTypeString = MapType.ToString();

            for (int i = 0; i < areaNames.Length; i++) {
                SetSortedStageInArea(areaNames[i]);
            }
        }

        /// <summary>
        /// Builds one area's stage list. Order 0 stages compete for the opening slots, where
        /// PickBattleStages keeps at most two, and every other stage is kept. Example: A, B and C
        /// have Order 0, D has 1 and E has 2; if A and C are picked, B is dropped and the list ends
        /// as A and C, then D, then E.
        /// </summary>
        private void SetSortedStageInArea(Stage.AreaNames areaName) {
            AreaAsset areaAsset = ScriptableDataManager.FindArea(areaName);
            List<StageAssetData> stages = ScriptableDataManager.GetStagesInArea(areaName);
            List<StageAssetData> stagesContainFirst = new List<StageAssetData>();
            List<StageAssetData> stagesExceptFirst = new List<StageAssetData>();
            Stage.StageNames eliteStageName = Stage.StageNames.None;

            // Order 0 marks a stage as eligible for the area's opening slots rather than giving it
            // a fixed position.
            for (int i = 0; i < stages.Count; i++) {
                if (stages[i].Order == 0) {
                    stagesContainFirst.Add(stages[i]);
                } else {
                    stagesExceptFirst.Add(stages[i]);
                }
            }

            if (stagesContainFirst.Count > 0) {
                stagesContainFirst = PickBattleStages(areaAsset, stagesContainFirst);
                // PickBattleStages always returns two entries, and either can be null when no
                // candidate was found. The nulls are removed before the picked stages join the
                // area.
                DataValidator.RemoveNull(stagesContainFirst);

                for (int i = 0; i < stagesContainFirst.Count; i++) {
                    stagesExceptFirst.Add(stagesContainFirst[i]);
                }

                // Only one stage per area receives the elite count. With IgnoreEliteInFirstStage
                // the last picked stage is used, which is the second pick when both exist, so no
                // elite lands in the opening stage. Otherwise either picked stage may get it.
                if (areaAsset.Data.EliteCount > 0) {
                    if (areaAsset.Data.IgnoreEliteInFirstStage) {
                        int lastIndex = stagesContainFirst.Count - 1;
                        eliteStageName = stagesContainFirst[lastIndex].Name;
                    } else {
                        eliteStageName = stagesContainFirst[TSRandomEx.Range(0, stagesContainFirst.Count)].Name;
                    }

                    Log.Info(LogTags.Stage, "[GameData] 정예를 생성하는 스테이지를 설정합니다. {0}", eliteStageName.ToLogString());
                }
            }

            // Sorting by Order puts the picked Order 0 stages ahead of the rest. List.Sort is not
            // stable, so this call does not fix the order between the two picked stages.
            if (stagesExceptFirst.Count > 1) {
                stagesExceptFirst.Sort((stage1, stage2) => stage1.Order.CompareTo(stage2.Order));
            }

            // RegisterArea receives the sorted list, and VArea is built from it, so index and
            // prev/next lookups follow this order.
            RegisterArea(areaName, stagesExceptFirst);
            RegisterStagesInArea(stagesExceptFirst, eliteStageName, areaAsset.Data.EliteCount);
        }

        // 지역의 첫 번째 스테이지는 갈라틴 숲 1로 고정
        // 처음 시작하는 지역에서는 항상 갈라틴 숲 1으로 초기 지역으로 설정되고 첫 번째 스테이지로 호출
        private List<StageAssetData> PickBattleStages(AreaAsset areaAsset, List<StageAssetData> stages) {
            // 후보 0: 지역의 첫 번째 스테이지
            List<StageAssetData> firstStageCandidates = new List<StageAssetData>();
            // 후보 1: 지역의 두 번째 스테이지 (지역의 첫 번째 Order N 이상)
            List<StageAssetData> secondStageCandidates = new List<StageAssetData>();

            // Picks up to one first and one second stage. The fixed GallatinForest1 start applies
            // only in GallatinForest when a GameApp instance exists and no profile is selected. In
            // that case first is set before the loop, so no first candidates are collected.
            StageAssetData first = null;
            StageAssetData second = null;
            if (areaAsset.Name == Stage.AreaNames.GallatinForest
                && GameApp.Instance != null
                && GameApp.GetSelectedProfile() == null) {
                first = ScriptableDataManager.FindStage(Stage.StageNames.GallatinForest1).Data;
                Log.Info(LogTags.Stage, "[GameData] 첫 번째 도전하는 첫 지역의 첫 번째 스테이지는 [갈라틴 숲 1]로 등록합니다. {0}", first.Name.ToLogString());
            }

            for (int i = 0; i < stages.Count; i++) {
                if (stages[i].ContainsFirst && first == null) {
                    firstStageCandidates.Add(stages[i]);
                    Log.Progress(LogTags.Stage, "[GameData] 지역의 첫 번째 스테이지를 후보로 등록합니다. {0}", stages[i].Name.ToLogString());
                }

                if (stages[i].ContainsSecond) {
                    secondStageCandidates.Add(stages[i]);
                    Log.Progress(LogTags.Stage, "[GameData] 지역의 두 번째 스테이지를 후보로 등록합니다. {0}", stages[i].Name.ToLogString());
                }
            }

            // When several stages qualify, one is drawn with TSRandomEx.Range over the candidate
            // count. A single candidate is taken directly, without a draw.
            if (firstStageCandidates.Count > 0 && first == null) {
                if (firstStageCandidates.Count == 1) {
                    first = firstStageCandidates[0];
                } else {
                    int randIndex = TSRandomEx.Range(0, firstStageCandidates.Count);
                    first = firstStageCandidates[randIndex];
                }
                Log.Info(LogTags.Stage, "[GameData] 지역의 첫 번째 스테이지를 등록합니다. {0}", first.Name.ToLogString());
            }

            // The stage chosen as first is removed from the second candidates, so one stage cannot
            // fill both slots. If that empties the list, second stays null.
            if (secondStageCandidates.Count > 0) {
                if (secondStageCandidates.Contains(first)) {
                    secondStageCandidates.Remove(first);
                }

                if (secondStageCandidates.Count == 1) {
                    second = secondStageCandidates[0];
                } else if (secondStageCandidates.Count > 0) {
                    int randIndex = TSRandomEx.Range(0, secondStageCandidates.Count);
                    second = secondStageCandidates[randIndex];
                }

                if (second.IsValid()) {
                    Log.Info(LogTags.Stage, "[GameData] 지역의 두 번째 스테이지를 등록합니다. {0}", second.Name.ToLogString());
                } else {
                    Log.Warning(LogTags.Stage, "[GameData] 지역의 두 번째 스테이지를 등록할 수 없습니다.");
                }
            }

            // Both slots are added even when null, and SetSortedStageInArea removes the nulls.
            List<StageAssetData> results = new List<StageAssetData>();
            results.Add(first);
            results.Add(second);

            return results;
        }

        private void RegisterArea(Stage.AreaNames areaName, List<StageAssetData> stageDatas) {
            Areas.Add(new VArea(areaName, stageDatas));

            Log.Info(LogTags.Stage, $"[GameData] 지역을 등록합니다. {areaName.ToLogString()}");
        }

        /// <summary>
        /// The stage whose name equals eliteStageName gets the area's full elite count, and every
        /// other stage gets 0. When eliteStageName is None, no chosen stage matches.
        /// </summary>
        private void RegisterStagesInArea(List<StageAssetData> stageDatas, Stage.StageNames eliteStageName, int eliteCount) {
            for (int i = 0; i < stageDatas.Count; i++) {
                if (stageDatas[i].Name == eliteStageName) {
                    // 정예 스테이지로 등록합니다.
                    Stages.Add(new VStage(stageDatas[i], eliteCount));
                } else {
                    // 정예 스테이지가 아닌 일반 스테이지로 등록합니다.
                    Stages.Add(new VStage(stageDatas[i], 0));
                }

                Log.Info(LogTags.Stage, $"[GameData] 지역의 스테이지를 등록합니다. {stageDatas[i].Name.ToLogString()}");
            }
        }

        /// <summary>
        /// Index lookup within the current area.
        /// </summary>
        public Stage.StageNames FindStageName(int index) {
            return FindStageName(CurrentAreaName, index);
        }

        /// <summary>
        /// Returns None when the area is not in the layout. Out-of-range indexes are left to
        /// VArea.FindAt.
        /// </summary>
        public Stage.StageNames FindStageName(Stage.AreaNames areaName, int index) {
            VArea area = Areas.Find(x => x.AreaName == areaName);

            if (area != null) {
                return area.FindAt(index);
            }

            return Stage.StageNames.None;
        }

        public void SetMoveType(Stage.StageMoveTypes moveType) {
            MoveType = moveType;
            MoveTypeString = moveType.ToString();

            Log.Info(LogTags.Stage, $"[GameData] 스테이지 이동 방식을 설정합니다. {MoveType.ToLogString()}");
        }

        /// <summary>
        /// Finds the stage before the current one in the current area. If the current stage is the
        /// area's first, it falls back to the first stage of the preceding area in Areas, not that
        /// area's last. It returns None with a warning when the current area is first or missing.
        /// </summary>
        public Stage.StageNames GetPrevStageName() {
            Stage.StageNames prevStageName = Stage.StageNames.None;

            for (int i = 0; i < Areas.Count; i++) {
                if (Areas[i].AreaName == CurrentAreaName) {
                    prevStageName = Areas[i].GetPrevStageName(CurrentStageName);

                    if (prevStageName == Stage.StageNames.None) {
                        if (i > 0) {
                            // 이전 지역의 첫 번째 스테이지로 설정
                            prevStageName = Areas[i - 1].GetFirstStageName();
                        }
                    }
                }
            }

            if (prevStageName == Stage.StageNames.None) {
                Log.Warning("현재 지역의 이전 스테이지를 찾을 수 없습니다. 현재 지역:{0}, 현재 스테이지:{1}", CurrentAreaName, CurrentStageName);
            }

            return prevStageName;
        }

        /// <summary>
        /// Same search going forward: the next stage in the current area, or the first stage of the
        /// following area once the current area is exhausted. It returns None when no later area
        /// exists.
        /// </summary>
        public Stage.StageNames GetNextStageName() {
            Stage.StageNames next = Stage.StageNames.None;

            for (int i = 0; i < Areas.Count; i++) {
                if (Areas[i].AreaName == CurrentAreaName) {
                    next = Areas[i].GetNextStageName(CurrentStageName);

                    if (next == Stage.StageNames.None) {
                        if (Areas.Count > i + 1) {
                            // 다음 지역의 첫 번째 스테이지로 설정
                            next = Areas[i + 1].GetFirstStageName();
                        }
                    }
                }
            }

            // 해당 스테이지를 이미 수행하였다면 다음 스테이지 조회
            if (VisitedOneTimeStages.Contains(next.ToString())) {
                // If the candidate is a one-time stage already visited, the current stage is moved
                // onto it and the search repeats, so this getter can change CurrentStageName
                // without a real move. Example: current S1, next S2 visited, next after that S3;
                // S3 is returned and CurrentStageName is left at S2. CurrentAreaName is not
                // updated here.
                CurrentStageName = next;
                CurrentStageNameString = next.ToString();

                return GetNextStageName();
            }

            return next;
        }

        /// <summary>
        /// First stage of the current area, or None with a warning when the area is not in Areas.
        /// </summary>
        public Stage.StageNames GetFirstStageName() {
            for (int i = 0; i < Areas.Count; i++) {
                if (Areas[i].AreaName == CurrentAreaName) {
                    return Areas[i].GetFirstStageName();

                }
            }

            Log.Warning("현재 지역의 마지막 스테이지를 찾을 수 없습니다. 현재 지역:{0}", CurrentAreaName);
            return Stage.StageNames.None;
        }

        /// <summary>
        /// Returns the last stage of the area that follows the current one, not of the current
        /// area. It returns None when the current area is last or missing.
        /// </summary>
        public Stage.StageNames GetLastStageName() {
            for (int i = 0; i < Areas.Count; i++) {
                if (Areas[i].AreaName == CurrentAreaName) {
                    if (Areas.Count > i + 1) {
                        // 다음 지역의 가장 마지막 스테이지로 설정
                        return Areas[i + 1].GetLastStageName();
                    }
                }
            }

            Log.Warning("현재 지역의 마지막 스테이지를 찾을 수 없습니다. 현재 지역:{0}", CurrentAreaName);
            return Stage.StageNames.None;
        }

        /// <summary>
        /// Names the area entered by the next step. It is set only when the next stage lies in the
        /// following area, so None means the next stage is in the current area or there is none.
        /// Visited one-time stages are skipped as in GetNextStageName, including the change to
        /// CurrentStageName.
        /// </summary>
        public Stage.AreaNames GetNextAreaName() {
            Stage.StageNames next = Stage.StageNames.None;
            Stage.AreaNames nextAreaName = Stage.AreaNames.None;

            for (int i = 0; i < Areas.Count; i++) {
                if (Areas[i].AreaName == CurrentAreaName) {
                    next = Areas[i].GetNextStageName(CurrentStageName);

                    if (next == Stage.StageNames.None) {
                        if (Areas.Count > i + 1) {
                            // 다음 지역의 첫 번째 스테이지로 설정
                            next = Areas[i + 1].GetFirstStageName();
                            nextAreaName = Areas[i + 1].AreaName;
                        }
                    }
                }
            }

            // 해당 스테이지를 이미 수행하였다면 다음 스테이지 조회
            if (VisitedOneTimeStages.Contains(next.ToString())) {
                CurrentStageName = next;
                CurrentStageNameString = next.ToString();

                return GetNextAreaName();
            }

            return nextAreaName;
        }

        /// <summary>
        /// True while the current stage still has elites left to spawn. OnSpawnElite counts that
        /// number down.
        /// </summary>
        public bool DetermineSpawnElite() {
            VStage stage = Stages.Find(x => x.StageName == CurrentStageName);

            if (stage != null && stage.EliteCount > 0) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Decrements once per spawned elite. Once the count reaches zero, DetermineSpawnElite
        /// returns false; a call at zero logs an error and changes nothing.
        /// </summary>
        public void OnSpawnElite() {
            VStage stage = Stages.Find(x => x.StageName == CurrentStageName);

            if (stage != null) {
                if (stage.EliteCount > 0) {
                    stage.EliteCount--;
                    Log.Info(LogTags.Stage, $"[GameData] 정예를 생성했다면 스테이지({CurrentStageName.ToLogString()})에 등록된 정예 생성 수를 감소시킵니다." +
                                            $" 남은 정예 몬스터 수: {stage.EliteCount}");
                } else {
                    Log.Error($"[Stage-GameData] 등록된 스테이지({CurrentStageName.ToLogString()})의 정예 생성 수를 감소시킬 수 없습니다." +
                              $" 남은 정예 몬스터 수: {stage.EliteCount}");
                }
            }
        }

        /// <summary>
        /// Moves to whatever GetNextStageName reports. That call may already have shifted
        /// CurrentStageName past visited one-time stages.
        /// </summary>
        public void MoveToNextStage() {
            Stage.StageNames next = GetNextStageName();
            MoveToNextStage(next);
        }

        /// <summary>
        /// Does nothing when the target is the current stage. Otherwise it saves the selected
        /// character's vitals first, even if MoveToStage then rejects the target.
        /// </summary>
        public void MoveToNextStage(Stage.StageNames stageName) {
            if (stageName != CurrentStageName) {
                SaveCurrentVitalValue();
                MoveToStage(stageName);

                Log.Info(LogTags.Stage, $"[GameData] 지정한 스테이지로 이동합니다. 스테이지: {CurrentStageName.ToLogString()}");
            }
        }

        private void SaveCurrentVitalValue() {
            VCharacter character = GameApp.GetSelectedCharacter();
            character?.Stat.SaveCurrentVitalValue();
        }

        /// <summary>
        /// Rejects None, the current stage and names with no valid asset. In each of these cases
        /// the position is left unchanged.
        /// </summary>
        private void MoveToStage(Stage.StageNames nextStageName) {
            if (nextStageName == Stage.StageNames.None) {
                Log.Warning(LogTags.Stage, $"[GameData] 이동하려는 스테이지의 설정되지 않았습니다." +
                                           $" 현재 지역: {CurrentAreaName.ToLogString()}, 현재 스테이지: {CurrentStageName.ToLogString()}");
                return;
            }

            if (CurrentStageName == nextStageName) {
                Log.Warning(LogTags.Stage, $"[GameData] 이동하려는 스테이지의 이름이 같습니다. 이동할 수 없습니다." +
                                           $" 현재 지역: {CurrentAreaName.ToLogString()}, 현재 스테이지: {CurrentStageName.ToLogString()}");
                return;
            }

            StageAsset asset = ScriptableDataManager.FindStage(nextStageName);
            if (asset.IsValid()) {
                // Must run before CurrentStageName changes, because it records the stage being
                // left, not the one being entered.
                RegisterVisitedOneTimeStage();

                // Area and map type come from the target's asset, so a move into another area also
                // switches CurrentAreaName. MoveType is left as SetMoveType last set it.
                PrevStageName = CurrentStageName;
                CurrentAreaName = asset.Data.Area;
                CurrentStageName = nextStageName;
                MapType = asset.Data.Type;

                PrevStageNameString = PrevStageName.ToString();
                CurrentAreaNameString = CurrentAreaName.ToString();
                CurrentStageNameString = CurrentStageName.ToString();
                MapTypeString = MapType.ToString();

                // These run after the position fields are updated. AddChallengeCount compares the
                // new CurrentStageName with the first stage of the new area.
                SetMaxReachedTreasureClass(asset.Data.Area);

                RegisterVisitedArea();
                AddChallengeCount();

                Log.Info(LogTags.Stage,
                    $"[GameData] 스테이지를 이동합니다. 현재 지역: {CurrentAreaName.ToLogString()}" +
                    $", 이전 스테이지: {PrevStageName.ToLogString()}" +
                    $", 현재 스테이지: {CurrentStageName.ToLogString()}" +
                    $", 이동 방식: {asset.Data.Type}");
            } else {
                Log.Error("[Stage-GameData] 스테이지를 이동할 수 없습니다. StageAssetData를 찾을 수 없습니다.");
            }
        }

        private void RegisterVisitedArea() {
            VArea area = Areas.Find(x => x.AreaName == CurrentAreaName);

            if (area != null) {
                area.IsVisited = true;
            }
        }

        /// <summary>
        /// True only when the area is in the layout and has been entered through MoveToStage.
        /// </summary>
        public bool CheckVisitedArea(Stage.AreaNames areaName) {
            VArea area = Areas.Find(x => x.AreaName == areaName);

            if (area != null && area.IsVisited) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Adds the current stage once, and only if its asset marks it as one-time. A stage already
        /// in the list is not added again.
        /// </summary>
        private void RegisterVisitedOneTimeStage() {
            StageAsset asset = ScriptableDataManager.FindStage(CurrentStageName);
            if (asset.IsValid() && asset.Data.IsOneTime) {
                if (!VisitedOneTimeStages.Contains(CurrentStageName.ToString())) {
                    VisitedOneTimeStages.Add(CurrentStageName.ToString());
                }
            }
        }

        /// <summary>
        /// Counts a challenge each time the first stage of GallatinForest in this layout is
        /// entered. Nothing is counted when no profile is selected.
        /// </summary>
        private void AddChallengeCount() {
            // 도전 횟수를 측정하기 위해
            // 갈라틴 숲의 첫 번째 구역(갈라틴 숲 1)에 진입할 때마다 도전 횟수를 증가
            if (CurrentAreaName == Stage.AreaNames.GallatinForest
                && CurrentStageName == GetFirstStageName()) {
                Log.Info(LogTags.Stage, "[GameData] 갈라틴 숲의 첫번째 스테이지에 진입하면 도전 횟수를 더합니다.");
                VProfile userData = GameApp.GetSelectedProfile();

                if (userData == null) {
                    return;
                }

                userData.Statistics.AddChallengeCount();
            }
        }

        /// <summary>
        /// Returns false when the current stage has no VStage entry.
        /// </summary>
        public bool CheckProgress(Stage.StageProgress progress) {
            VStage stage = Stages.Find(x => x.StageName == CurrentStageName);

            if (stage != null && stage.Progress == progress) {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The completion event is sent only when TrySetProgress accepts the new value and that
        /// value is Completed. A rejected change sends nothing.
        /// </summary>
        public void SetStageProgress(Stage.StageProgress progress) {
            VStage stage = Stages.Find(x => x.StageName == CurrentStageName);

            if (stage != null && stage.TrySetProgress(progress)) {
                Log.Info(LogTags.Stage, "[GameData] 현재 스테이지의 진행도를 설정합니다. 현재 지역: " + CurrentAreaName.ToLogString()
                                                                                       + ", 현재 스테이지: " + CurrentStageName.ToLogString()
                                                                                       + "," +
                                                                                       $"진행도: {progress}");

                if (progress == Stage.StageProgress.Completed) {
                    // 현재 스테이지가 완료되었으므로 완료 이벤트를 발생시킵니다.
                    GlobalEvent.Send(GlobalEventType.STAGE_COMPLETED);
                }
            }
        }

        /// <summary>
        /// The candidate is the area's treasure class plus the difficulty bonus from the selected
        /// profile, or 0 without a profile. Example: class 5 plus bonus 2 gives 7, so a stored 6
        /// becomes 7 and a stored 8 stays 8. Nothing changes when the area asset is not found.
        /// </summary>
        public void SetMaxReachedTreasureClass(Stage.AreaNames areaName) {
            VProfile userData = GameApp.GetSelectedProfile();
            AreaAsset areaAsset = ScriptableDataManager.FindArea(areaName);
            if (areaAsset != null) {
                int maxLevelTC = areaAsset.Data.TreasureClass;

                // 난이도 보상 비율
                int newAdditionalTC = userData != null ? userData.GetAdditionalTreasureClassCurrentDifficulty() : 0;
                int max = maxLevelTC + newAdditionalTC;
                if (MaxReachedTreasureClass < max) {
                    MaxReachedTreasureClass = max;
                    Log.Info(LogTags.Stage, "[GameData] 최대 도달 TC를 설정합니다. {0}", areaAsset.Data.TreasureClass);
                }
            }
        }
    }
}
