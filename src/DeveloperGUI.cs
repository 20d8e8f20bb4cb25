/*
 * Drives a developer window that F1 shows and hides. Each frame ShowWindow draws a category grid
 * and one scroll view, then hands drawing to the Show method of the selected category; those
 * methods are defined in the other partial files. Initialize fills the category labels and runs
 * each section's setup once, and most sections also set themselves up lazily through their own
 * initialized flags. The DPS section reads skill damage statistics from the GameSetting singleton
 * every frame and stores per-skill values in fields that the small Show helpers read right after,
 * so the values must be computed before those helpers run.
 */
using DG.Tweening;
using ObmeRix.Data;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using ObmeRix.UserInterface;
using ObmeRix.Stage;
using ObmeRix.Resource;
using BeldeRen;
using ObmeRix.Develop; 
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Profiling;
using UnityEngine.SceneManagement;

namespace ObmeRix
{
    public partial class DeveloperGUI : Develop.TSDeveloperGUI
    {
        #region GUI
        /// <summary>
        /// Category labels. Their order must match the case numbers in ShowWindow's switch.
        /// </summary>
        private string[] _categories;
        private int categoryIndex;

        /// <summary>
        /// Per-skill values for the row being drawn. ShowDPS writes them just before ShowSkillDPS
        /// reads them.
        /// </summary>
        private float DPS, physicalDPS, magicalDPS;
        /// <summary>
        /// Running sums that ShowDPS sets back to zero on every call, so they cover only the
        /// current frame's pass over the skills.
        /// </summary>
        private float totalDPS, totalPhysicalDPS, totalMagicalDPS;

        private void Update()
        {
            // GetKeyDown is true only on the frame the key goes down, so holding F1 toggles the
            // window once.
            if(Input.GetKeyDown(KeyCode.F1))
            {
                Switch(!IsShow);
            }
        }

        protected override void ShowWindow(int windowID)
        {
            base.ShowWindow(windowID);

            // The grid position chooses which section the switch below draws.
            categoryIndex = TSGUIEx.SelectionGrid(Data, categoryIndex, _categories, 4, false,true);
            // Every section draws inside this one scroll view, so the scroll position is kept when
            // the category changes.
            _scrollPosition = GUILayout.BeginScrollView(_scrollPosition, false, true);
            // Positions follow _categories, from 0 LOG to 7 DPS. Any other value draws only the
            // empty scroll view.
            switch(categoryIndex)
            {
                case 0: ShowLog(); break;
                case 1: ShowPlayer(); break;
                case 2: ShowMonster(); break;
                case 3: ShowNPC(); break;
                case 4: ShowAllItems(); break;
                case 5: ShowStage(); break;
                case 6: ShowSetting(); break;
                case 7: ShowDPS(); break;
            }
            GUILayout.EndScrollView();
        }
        protected override void Refresh()
        {
            base.Refresh();
            // Reads the current stage name again, so the STAGE section shows the right title after
            // a stage change.
            RefreshStageTitle();
        }
        #endregion

        #region Initialize
        protected override void Initialize()
        {
            _categories = new string[] { "LOG", "PLAYER CHARACTER", "MONSTER CHARACTER", "NPC", "ITEM", "STAGE", "OPTION", "DPS" };

            // Runs each section's setup. Sections that track an initialized flag also repeat it on
            // first show if it has not run.
            InitializeLog();
            InitializeMonsterCharacter();
            InitializePlayerCharacter();
            InitializeNPC();
            InitializeQuest();
            InitializeItem();
            InitializeStage();
            InitializeSetting();
        }
        #endregion

        #region AutoSetting
        public override void AutoSetting()
        {
            // Gives the child spawners monster names in enum order. Each valid character in the
            // monster camp fills the next spawner, and later monsters are skipped once the
            // spawners run out. With 3 spawners and 5 matching monsters, only the first three are
            // assigned.
            CharacterSpawner[] monsterSpawners = GetComponentsInChildren<CharacterSpawner>();
            CharacterNames[] monsterNames = TSEnumEx.GetValues<CharacterNames>(false);

            int index = 0;

            for(int c = 0; c < monsterNames.Length; c++)
            {
                CharacterData data = JsonDataManager.FindCharacterDataClone(monsterNames[c]);

                // index advances only on a match, so the spawners receive consecutive monsters
                // with no gaps.
                if(DataValidator.IsValid(data) && data.Camp == CharacterCamps.Monster && monsterSpawners.Length > index)
                {
                    monsterSpawners[index].Name = data.Name;
                    ++index;
                }
            }
        }
        #endregion

        #region DPS
        private void ShowDPS()
        {
            TSGUIEx.TitleLabel(Data, "[피해량]");

            GUILayout.BeginVertical("Box");
            {
                ShowElapsedTime();

                // When no skills have been recorded, only the elapsed time and the help text are
                // drawn.
                if(DataValidator.IsValid(Singleton<GameSetting>.Instance.Statistics.Skills))
                {
                    totalDPS = 0;
                    totalPhysicalDPS = 0;
                    totalMagicalDPS = 0;

                    for(int i = 0; i < Singleton<GameSetting>.Instance.Statistics.Skills.Count; i++)
                    {
                        GUILayout.BeginHorizontal("Box");
                        {
                            TSGUIEx.ContentLabel(Data, StringGetter.GetString(Singleton<GameSetting>.Instance.Statistics.Skills[i]), true, false);
                            // Rates are measured up to the current Time.time, so they are
                            // recalculated on every frame.
                            DPS = Singleton<GameSetting>.Instance.Statistics.GetDPS(Singleton<GameSetting>.Instance.Statistics.Skills[i], Time.time);
                            physicalDPS = Singleton<GameSetting>.Instance.Statistics.GetPhysicalDPS(Singleton<GameSetting>.Instance.Statistics.Skills[i], Time.time);
                            magicalDPS = Singleton<GameSetting>.Instance.Statistics.GetMagicalDPS(Singleton<GameSetting>.Instance.Statistics.Skills[i], Time.time);
                            totalDPS += DPS;
                            totalPhysicalDPS += physicalDPS;
                            totalMagicalDPS += magicalDPS;

                            ShowSkillDPS();
                        }
                        GUILayout.EndHorizontal();
                    }

                    ShowTotalPhysicalDPS();
                    ShowTotalMagicalDPS();
                    ShowTotalDPS();
                }

                TSGUIEx.ContentLabel(Data, "첫 공격을 한 시점부터 현재까지 적에게 입힌 피해량을 나타냅니다.");
            }
            GUILayout.EndVertical();

            GUILayout.Space(10);

            TSGUIEx.Button(Data, "Clear", ClearDPS);
            TSGUIEx.ContentLabel(Data, "피해량 관련 정보를 모두 삭제합니다.");
        }
        private void ShowElapsedTime()
        {
            // A StartTime of zero or less is shown as zero elapsed time.
            if(Singleton<GameSetting>.Instance.Statistics.StartTime > 0)
            {
                TSGUIEx.ContentLabel(Data, "지난 시간: " + (Time.time - Singleton<GameSetting>.Instance.Statistics.StartTime).ToString("F1"));
            }
            else
            {
                TSGUIEx.ContentLabel(Data, $"지난 시간: 0초");
            }
        }
        private void ShowSkillDPS()
        {
            // When both parts are above zero, the total is followed by its split. For example, 30,
            // 20 and 10 draw as 30.0(20.0 + 10.0), with the parts tinted physical and magical.
            // With only one part, the whole total takes that part's colour.
            if(physicalDPS > 0 && magicalDPS > 0)
            {
                TSGUIEx.ContentLabel(Data, $"{DPS.ToString("F1")}({physicalDPS.ToString("F1").ToColorString(TSColors.Physical)} + {magicalDPS.ToString("F1").ToColorString(TSColors.Magical)})");
            }
            else if(physicalDPS > 0)
            {
                TSGUIEx.ContentLabel(Data, DPS.ToString("F1").ToColorString(TSColors.Physical));
            }
            else if(magicalDPS > 0)
            {
                TSGUIEx.ContentLabel(Data, DPS.ToString("F1").ToColorString(TSColors.Magical));
            }
            else
            {
                TSGUIEx.ContentLabel(Data, DPS.ToString("F1"));
            }
        }
        private void ShowTotalPhysicalDPS()
        {
            // Hidden when the sum is zero, unlike ShowTotalDPS, which always draws.
            if(totalPhysicalDPS > 0)
            {
                GUILayout.BeginHorizontal("Box");
                {
                    TSGUIEx.ContentLabel(Data, "물리 피해량", TSColors.Physical);
                    TSGUIEx.ContentLabel(Data, totalPhysicalDPS.ToString("F1"), TSColors.Physical);
                }
                GUILayout.EndHorizontal();
            }
        }
        private void ShowTotalMagicalDPS()
        {
            if(totalMagicalDPS > 0)
            {
                GUILayout.BeginHorizontal("Box");
                {
                    TSGUIEx.ContentLabel(Data, "마법 피해량", TSColors.Magical);
                    TSGUIEx.ContentLabel(Data, totalMagicalDPS.ToString("F1"), TSColors.Magical);
                }
                GUILayout.EndHorizontal();
            }
        }
        private void ShowTotalDPS()
        {
            GUILayout.BeginHorizontal("Box");
            {
                TSGUIEx.ContentLabel(Data, "총 피해량", Color.yellow);
                TSGUIEx.ContentLabel(Data, totalDPS.ToString("F1"), Color.yellow);
            }
            GUILayout.EndHorizontal();
        }
        private void ClearDPS()
        {
            // Every row in this panel reads this same statistics object, so the next draw shows
            // its cleared state.
            Singleton<GameSetting>.Instance.Statistics.Clear();
        }
        #endregion
    }
}
