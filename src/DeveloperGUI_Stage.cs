/*
 * Builds the STAGE section. Setup lists the areas and stages that exist in the scriptable data and
 * are not blocked, groups the stage contents by area, and reads the current area and difficulty
 * from the profile. Each frame it shows the current stage and difficulty, a collision view toggle,
 * a reward box button, difficulty unlock and select controls, an area grid and the stages of the
 * chosen area. Moving to a stage writes the target into the profile and then sends the global
 * MOVE_TO_STAGE event. Throughout, difficulty grid positions are the DifficultyLevels integers
 * minus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using ObmeRix.Data;
using ObmeRix.Resource;
using ObmeRix.Setting;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using BeldeRen;
using ObmeRix.Develop;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    public partial class DeveloperGUI
    {
        #region Stage
        #region Initialize
        private bool _isInitializedStage;

        private string[] _areaNames;
        private AreaNames[] _areaValues;
        private string[] _stageNames;
        /// <summary>
        /// Stage contents for each area, in StageNames order within the area. Positions match
        /// _stageNames.
        /// </summary>
        private ListMultiMap<AreaNames, GUIStageContent> _stageContents;
        private string[] _difficultyContents;
        /// <summary>
        /// The selected difficulty as its integer. Grid positions are this value minus one.
        /// </summary>
        private int _difficultyTID;
        /// <summary>
        /// Starts false on each load. The toggle also saves the value to GamePrefs.
        /// </summary>
        private bool _isShowCollisions = false;
        private int _areaIndex;
        private AreaNames _areaName;
        private int _stageIndex;
        /// <summary>
        /// Set by RefreshStageTitle, which Refresh calls.
        /// </summary>
        private string _currentStageTitle;

        /// <summary>
        /// Area indices are positions in the area grid; _areaValues maps each position to its
        /// area, since SetupAreaString leaves blocked areas out.
        /// </summary>
        private void InitializeStage()
        {
            SetupAreaString();
            SetupStageString();
            SetupDifficulties();

            // The grid starts on the profile's current area.
            _areaName = ProfileInfo.Stage.CurrentAreaName;
            // The grid position of the current area.
            _areaIndex = Array.IndexOf(_areaValues, _areaName);
            // Null when the area has no stages. ShowStageInArea then draws only an empty box.
            _stageNames = GetStageNamesInArea(_areaName);
            _isInitializedStage = true;
        }

        private void RefreshStageTitle()
        {
            // Without a profile, the title keeps its last value.
            if(ProfileInfo == null)
            {
                return;
            }
            string stageName = StringGetter.GetString(ProfileInfo.Stage.CurrentStageName);
            if(string.IsNullOrEmpty(stageName))
            {
                // A stage with no name of its own is titled with its area name, a space and the
                // stage's Data.Index.
                StageAsset stage = ScriptableDataManager.FindStage(ProfileInfo.Stage.CurrentStageName);
                if(DataValidator.IsValid(stage))
                {
                    // 스테이지 이름이 없는 경우(Area Tutorial 등) 해당 AreaName을 스테이지 이름으로 지정함.
                    stageName = StringGetter.GetString(ProfileInfo.Stage.CurrentAreaName);
                    stageName += string.Format(" {0}", stage.Data.Index);
                }
            }
            _currentStageTitle = StringGetter.ConvertStyleToColorString(stageName);
        }
        private void SetupAreaString()
        {
            AreaNames[] areaName = TSEnumEx.GetValues<AreaNames>(true);
            List<string> areaNamesList = new List<string>();
            List<AreaNames> areaValuesList = new List<AreaNames>();

            for(int i = 0; i < areaName.Length; i++)
            {
                AreaAsset area = ScriptableDataManager.FindArea(areaName[i]);
                // Missing or blocked areas are left out of both arrays, which keeps them aligned
                // position by position.
                if(DataValidator.IsValid(area) && area.Data.IsBlock == false)
                {
                    areaNamesList.Add(StringGetter.GetNotStyleString(areaName[i]));
                    areaValuesList.Add(areaName[i]);
                }
            }

            _areaNames = areaNamesList.ToArray();
            _areaValues = areaValuesList.ToArray();
        }
        private void SetupStageString()
        {
            StageNames[] stageNames = TSEnumEx.GetValues<StageNames>(true);
            _stageContents = new ListMultiMap<AreaNames, GUIStageContent>();
            for(int i = 0; i < stageNames.Length; i++)
            {
                StageAsset stage = ScriptableDataManager.FindStage(stageNames[i]);
                if(DataValidator.IsValid(stage) && stage.Data.IsBlock == false)
                {
                    GUIStageContent info = new GUIStageContent();
                    info.Setup(stage);
                    // Each stage is added under its own area, so GetStageNamesInArea and MoveStage
                    // see the stages in enum order.
                    _stageContents.Add(stage.Data.Area, info);
                }
            }
        }
        private void SetupDifficulties()
        {
            DifficultyLevels[] difficultyLevels = TSEnumEx.GetValues<DifficultyLevels>(true);
            _difficultyContents = new string[difficultyLevels.Length];
            for(int i = 0; i < difficultyLevels.Length; i++)
            {
                _difficultyContents[i] = StringGetter.GetString(difficultyLevels[i]);
            }

            // The profile's difficulty as an integer, matching the offset used by the grids.
            _difficultyTID = ProfileInfo.Difficulty.ToInt();
        }
        #endregion

        #region Show
        private void ShowStage()
        {
            if(_isInitializedStage == false)
            {
                InitializeStage();
            }

            ShowCurrentStage();
            ShowToggles();
            ShowDifficulties();
            ShowArea();
            ShowStageInArea();
        }
        private void ShowCurrentStage()
        {
            GUILayout.Space(10);

            if(_difficultyContents != null)
            {
                // Clamped so an integer of 0 or less still shows the first label: both 1 and 0
                // give position 0.
                int index = Mathf.Max(0, _difficultyTID - 1);
                string difficultyTitle = _difficultyContents[index];
                string currentStageInfo = string.Empty;
                if(Language == LanguageNames.Korean)
                {
                    currentStageInfo = $"현재 스테이지: {_currentStageTitle}(TC: {TreasureClass}), 난이도: {difficultyTitle}";
                }
                else
                {
                    currentStageInfo = $"Current Stage: {_currentStageTitle}(TC: {TreasureClass}), Difficulty: {difficultyTitle}";
                }
                TSGUIEx.TitleLabel(Data, currentStageInfo);
            }
            GUILayout.Space(10);
        }
        private void ShowToggles()
        {
            GUILayout.BeginVertical("Box");
            {
                ShowCollisionToggle();
                ShowCreateRewardBoxButton();
                GUILayout.Space(10);
            }
            GUILayout.EndVertical();
        }
        private void ShowDifficulties()
        {
            ShowUnlockDifficulty();
            ShowSelectDifficulty();
        }
        private void ShowUnlockDifficulty()
        {
            GUILayout.BeginVertical("Box");
            {
                if(Language == LanguageNames.Korean)
                {
                    TSGUIEx.TitleLabel(Data, "[난이도 해금]");
                }
                else
                {
                    TSGUIEx.TitleLabel(Data, "[Unlock Difficulty Level]");
                }

                GUILayout.BeginHorizontal();
                {
                    for(int i = 0; i < _difficultyContents.Length; i++)
                    {
                        // Position i stands for the difficulty whose integer is i + 1.
                        DifficultyLevels difficulty = (i + 1).ToEnum<DifficultyLevels>();
                        // Levels up to the profile's maximum are plain titles. Higher levels are
                        // buttons that raise the maximum to that level.
                        if(ProfileInfo.MaxDifficulty >= difficulty)
                        {
                            TSGUIEx.TitleLabel(Data, _difficultyContents[i], true, true);
                        }
                        else
                        {
                            TSGUIEx.Button(Data, _difficultyContents[i], () =>
                            {
                                ProfileInfo.UnlockMaxDifficulty(difficulty);
                            });
                        }
                    }
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndVertical();
        }
        private void ShowSelectDifficulty()
        {
            GUILayout.BeginVertical("Box");
            if(Language == LanguageNames.Korean)
            {
                TSGUIEx.TitleLabel(Data, "[난이도 선택]");
            }
            else
            {
                TSGUIEx.TitleLabel(Data, "[Select Difficulty Level]");
            }
            // The grid receives _difficultyTID - 1, and the result is turned back with + 1.
            int select = TSGUIEx.SelectionGrid(Data, _difficultyTID - 1, _difficultyContents, 4);
            if(select + 1 != _difficultyTID)
            {
                DifficultyLevels difficulty = (select + 1).ToEnum<DifficultyLevels>();
                // _difficultyTID changes only when the profile accepts the level, so a refused
                // choice snaps back on the next frame.
                if(ProfileInfo.TrySetDifficulty(difficulty))
                {
                    _difficultyTID = select + 1;
                }
            }
            GUILayout.EndVertical();
        }
        private void ShowArea()
        {
            GUILayout.BeginVertical("Box");
            {
                if(Language == LanguageNames.Korean)
                {
                    TSGUIEx.TitleLabel(Data, "[지역 선택]", false, true);
                }
                else
                {
                    TSGUIEx.TitleLabel(Data, "[Select Area]", false, true);
                }

                int next = TSGUIEx.SelectionGrid(Data, _areaIndex, _areaNames, 4);
                if(next != _areaIndex)
                {
                    // The grid position maps to its area through _areaValues; see InitializeStage.
                    _areaName = _areaValues[next];
                    _stageNames = GetStageNamesInArea(_areaName);
                    // A new area starts at its first stage, and the stage names are rebuilt for
                    // that area.
                    _stageIndex = 0;
                    _areaIndex = next;
                }
            }
            GUILayout.EndVertical();
        }
        private void ShowStageInArea()
        {
            GUILayout.BeginVertical("Box");
            {
                // An area with no stages draws an empty box.
                if(_stageContents.ContainsKey(_areaName))
                {
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.TitleLabel(Data, "[스테이지 선택]", false, true);
                    }
                    else
                    {
                        TSGUIEx.TitleLabel(Data, "[Select Stage]", false, true);
                    }

                    _stageIndex = TSGUIEx.SelectionGrid(Data, _stageIndex, _stageNames, 4);

                    List<GUIStageContent> stageInfos = _stageContents[_areaName];
                    // The description is drawn only for a position inside the list.
                    if(_stageIndex >= 0 && stageInfos.Count > _stageIndex)
                    {
                        TSGUIEx.ContentLabel(Data, stageInfos[_stageIndex].Description);
                    }
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.Button(Data, "이동", MoveStage);
                        TSGUIEx.ContentLabel(Data, "선택한 스테이지로 이동합니다.");
                    }
                    else
                    {
                        TSGUIEx.Button(Data, "Move", MoveStage);
                        TSGUIEx.ContentLabel(Data, "Move to the selected stage.");
                    }
                }
            }
            GUILayout.EndVertical();
        }

        /// <summary>
        /// Returns the titles in the same order as the area's contents, or null when the area has
        /// none.
        /// </summary>
        private string[] GetStageNamesInArea(AreaNames areaName)
        {
            if(_stageContents.ContainsKey(areaName))
            {
                List<GUIStageContent> stageInfos = _stageContents[areaName];

                string[] stageNames = new string[stageInfos.Count];
                for(int i = 0; i < stageInfos.Count; i++)
                {
                    stageNames[i] = stageInfos[i].Title;
                }
                return stageNames;
            }
            return null;
        }

        private void MoveStage()
        {
            // Uses _stageIndex from ShowStageInArea. An index out of range does nothing.
            List<GUIStageContent> stageInfos = _stageContents[_areaName];
            if(_stageIndex >= 0 && stageInfos.Count > _stageIndex)
            {
                TSGUIEx.ContentLabel(Data, stageInfos[_stageIndex].Description);

                // The move type and the target stage are both stored in the profile before the
                // global event is sent.
                ProfileInfo.Stage.SetMoveType(StageMoveTypes.Run);
                ProfileInfo.Stage.MoveToNextStage(stageInfos[_stageIndex].Name);

                GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
            }
        }

        private void ShowCollisionToggle()
        {
            GUILayout.BeginHorizontal();
            {
                var keepVisible = TSGUIEx.ToggleButton(Data, _isShowCollisions);
                if(_isShowCollisions != keepVisible)
                {
                    _isShowCollisions = keepVisible;
                    // Saved to GamePrefs and applied at once by switching the camera culling mask
                    // between everything and the default mask.
                    GamePrefs.SetBool(GamePrefTypes.VISIBLE_CAMERA_COLLISION_CULLING_MASK, _isShowCollisions);

                    if(_isShowCollisions)
                    {
                        XStaticBehaiour<CameraManager>.Instance.Controller.SetCullimgMaskToEverything();
                    }
                    else
                    {
                        XStaticBehaiour<CameraManager>.Instance.Controller.SetCullimgMaskToDefault();
                    }
                }
                if(Language == LanguageNames.Korean)
                {
                    TSGUIEx.ContentLabel(Data, "충돌 타일맵을 보이게합니다.", false, true);
                }
                else
                {
                    TSGUIEx.ContentLabel(Data, "Make the collision tilemap visible.", false, true);
                }
            }
            GUILayout.EndHorizontal();
        }

        private void ShowCreateRewardBoxButton()
        {
            GUILayout.BeginHorizontal();
            {
                if(Language == LanguageNames.Korean)
                {
                    TSGUIEx.Button(Data, "생성", SpawnRewardBox);
                    TSGUIEx.ContentLabel(Data, "스테이지 보상 상자를 생성합니다.", false, true);
                }
                else
                {
                    TSGUIEx.Button(Data, "Create", SpawnRewardBox);
                    TSGUIEx.ContentLabel(Data, "Create a stage reward box..", false, true);
                }
            }
            GUILayout.EndHorizontal();
        }

        private void SpawnRewardBox()
        {
            // Nothing spawns without a player. The box is a relic reward placed at the player's
            // position.
            if(Singleton<CharacterManager>.Instance.Player != null)
            {
                ResourcesManager.SpawnRewardBox(RewardTypes.Relic, Singleton<CharacterManager>.Instance.Player.position);
            }
        }
        #endregion
        #endregion
    }
}
