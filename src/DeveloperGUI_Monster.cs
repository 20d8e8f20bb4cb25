/*
 * Builds the MONSTER CHARACTER section. Setup collects the CharacterSpawner components under this
 * object and makes a label, coloured by grade, for each spawner's character. The section shows
 * toggles for respawning and for removing existing monsters before a spawn, then one button per
 * spawner; a click spawns that spawner's character just above the player. AutoSetting writes the
 * names these labels read, and the labels show the names as they were at setup.
 */
using DG.Tweening;
using ObmeRix.Data;
using ObmeRix.Setting;
using ObmeRix.Stage;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;
using UnityEngine.Events;

namespace ObmeRix
{
    public partial class DeveloperGUI
    {
        #region Initialize
        private bool _isInitializedMonster;
        private CharacterSpawner[] _monsterSpawners;
        private string[] _monsterNameString;
        private int _monsterIndex;
        
        /// <summary>
        /// ShowMonster pushes changes to every spawner through SetRespawn. A value set any other
        /// way reaches the spawners only on the next change of the toggle.
        /// </summary>
        public bool UseRespawn = false;
        /// <summary>
        /// When true, every spawner's character is despawned before a new spawn.
        /// </summary>
        public bool UseDespawnMonsterOnSpawn = true;

        private void InitializeMonsterCharacter()
        {
            _monsterSpawners = GetComponentsInChildren<CharacterSpawner>();

            SetupMonsterNames();

            _isInitializedMonster = true;
        }

        private void SetupMonsterNames()
        {
            // The label array is left unset when the spawner array fails validation. ShowMonster
            // then shows the not-set message instead of buttons.
            if(DataValidator.IsValid(_monsterSpawners))
            {
                _monsterNameString = new string[_monsterSpawners.Length];

                for(int i = 0; i < _monsterSpawners.Length; i++)
                {
                    CharacterData data = JsonDataManager.FindCharacterDataClone(_monsterSpawners[i].Name);
                    // Entries with invalid data, or with a grade not handled below, stay null in
                    // the label array.
                    if(DataValidator.IsValid(data) == false)
                    {
                        continue;
                    }

                    // Normal is plain, Elite and Unique are yellow, and Boss is red.
                    switch(data.Grade)
                    {
                        case MonsterGrades.Normal:
                            _monsterNameString[i] = StringGetter.GetString(_monsterSpawners[i].Name);
                            break;

                        case MonsterGrades.Elite:
                        case MonsterGrades.Unique:
                            _monsterNameString[i] = StringGetter.GetString(_monsterSpawners[i].Name).ToColorString(Color.yellow);
                            break;

                        case MonsterGrades.Boss:
                            _monsterNameString[i] = StringGetter.GetString(_monsterSpawners[i].Name).ToColorString(Color.red);
                            break;

                        default:
                            break;
                    }
                }
            }
        }
        #endregion

        #region Monster Character

        private void ShowMonster()
        {
            if(_isInitializedMonster == false)
            {
                InitializeMonsterCharacter();
            }

            GUILayout.BeginVertical("Box");
            {
                // ToggleButton returns the new state. Only a change calls SetRespawn, so the
                // spawners are not rewritten on every frame.
                var respawn = TSGUIEx.ToggleButton(Data, UseRespawn);
                if(respawn != UseRespawn)
                {
                    UseRespawn = respawn;
                    SetRespawn(respawn);
                }
                if(Language == LanguageNames.Korean)
                {
                    TSGUIEx.ContentLabel(Data, "생성한 몬스터 사망시 재생성 여부를 설정하세요.");
                }
                else
                {
                    TSGUIEx.ContentLabel(Data, "Set whether monsters you create respawn when they die.");
                }

                var despawnMonsterOnSpawn = TSGUIEx.ToggleButton(Data, UseDespawnMonsterOnSpawn);
                if(despawnMonsterOnSpawn != UseDespawnMonsterOnSpawn)
                {
                    UseDespawnMonsterOnSpawn = despawnMonsterOnSpawn;
                }
                if(Language == LanguageNames.Korean)
                {
                    TSGUIEx.ContentLabel(Data, "새 몬스터 생성 시 기존 몬스터 삭제 여부를 설정하세요.");
                }
                else
                {
                    TSGUIEx.ContentLabel(Data, "Set whether to delete existing monsters when creating new ones.");
                }
            }
            GUILayout.EndVertical();

            GUILayout.BeginVertical("Box");
            {
                if(DataValidator.IsValid(_monsterSpawners))
                {
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, "생성하려는 몬스터를 클릭하세요");
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, "Click on the monster you want to create.");
                    }

                    GUILayout.BeginHorizontal();
                    {
                        for(int i = 0; i < _monsterNameString.Length; i++)
                        {
                            TSGUIEx.Button(Data, _monsterNameString[i], () =>
                            {
                                _monsterIndex = i;
                                SpawnMonsterCharacter();
                            }, false);
                            // Closes the row after every fourth button: with 10 spawners, the rows
                            // hold buttons 0-3, 4-7 and 8-9.
                            if(i % 4 == 3)
                            {
                                GUILayout.EndHorizontal();
                                GUILayout.BeginHorizontal();
                            }
                        }
                    }
                    GUILayout.EndHorizontal();
                }
                else
                {
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, "몬스터 스포너가 설정되지 않았습니다. 몬스터를 생성할 수 없습니다.", Color.red);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, "Monster spawner not set, unable to create monsters.", Color.red);
                    }
                }
            }
            GUILayout.EndVertical();
        }

        private void SpawnMonsterCharacter()
        {
            if(DataValidator.IsValid(_monsterSpawners) == false)
            {
                return;
            }
            // An index past the end of the array does nothing.
            if(_monsterSpawners.Length <= _monsterIndex)
            {
                return;
            }

            if(UseDespawnMonsterOnSpawn)
            {
                DespawnAll();
            }

            Spawn();
        }
        private void DespawnAll()
        {
            for(int i = 0; i < _monsterSpawners.Length; i++)
            {
                _monsterSpawners[i].DespawnCharacter();
            }
        }
        private void Spawn()
        {
            // A spawner that still holds a spawned character is left alone, so repeated clicks
            // with the despawn option off do not stack spawns.
            if(_monsterSpawners != null && _monsterSpawners.Length > _monsterIndex && _monsterSpawners[_monsterIndex].SpawnedCharacter == null)
            {
                // The spawn point is set one unit above the player before StartSpawn.
                _monsterSpawners[_monsterIndex].position = Singleton<CharacterManager>.Instance.Player.position + Vector3.up;
                _monsterSpawners[_monsterIndex].StartSpawn();
            }
        }
        private void SetRespawn(bool useRespawn)
        {
            for(int i = 0; i < _monsterSpawners.Length; i++)
            {
                _monsterSpawners[i].UseRespawn = useRespawn;
            }
        }
        #endregion
    }
}
