/*
 * Builds the OPTION section, with tabs for cheats, game options, language, audio, video and
 * profile data. Most controls read a value from the GameSetting singleton and write the toggle or
 * slider result straight back every frame, so a change applies as soon as it is made. Tab and
 * option labels come from the JSON string table, read either at setup or each frame; the remaining
 * text picks Korean or English by Language. The profile tab creates, selects and deletes three
 * profile slots through GameApp, and restarts the stage through a global event when the active
 * profile changes.
 */
using System.Collections.Generic;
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
        #region Setting
        #region Initialize
        /// <summary>
        /// Set by InitializeSetting. ShowSetting runs the setup on first show while this is false.
        /// </summary>
        private bool _isInitializedSetting;
        private Dictionary<ActionNames, string> _actionKeyString;

        private string[] _settingTabString;
        private int _settingIndex;
        private ActionNames[] _actionNames;

        private string _masteVolumeFormat;
        private string _musicVolumeFormat;
        private string _soundVolumeFormat;
        private string _ambienceVolumeFormat;

        /// <summary>
        /// Called from Initialize and, while the flag is false, again from ShowSetting, so the
        /// labels follow the string table as it was at that moment.
        /// </summary>
        private void InitializeSetting()
        {
            SetupSettingString();

            _isInitializedSetting = true;
        }

        private void SetupSettingString()
        {
            // Positions 0 to 5 map, in this order, to the branches in ShowSetting.
            _settingTabString = new string[] {
                "Cheat",
                JsonDataManager.FindStringClone("Option_GameOptions"),
                JsonDataManager.FindStringClone("Option_Language"),
                JsonDataManager.FindStringClone("Option_Audio"),
                JsonDataManager.FindStringClone("Option_Video"),
                "GameData",
                "Control" };
            // Each format ends with ": {0}", which ShowAudio fills with the volume's percent
            // string.
            _masteVolumeFormat = JsonDataManager.FindStringClone("Option_MasterVolume") + ": {0}";
            _musicVolumeFormat = JsonDataManager.FindStringClone("Option_MusicVolume") + ": {0}";
            _soundVolumeFormat = JsonDataManager.FindStringClone("Option_SoundVolume") + ": {0}";
            _ambienceVolumeFormat = JsonDataManager.FindStringClone("Option_AmbienceVolume") + ": {0}";
        }
        #endregion

        #region Show
        private void ShowSetting()
        {
            if(_isInitializedSetting == false)
            {
                InitializeSetting();
            }

            // The chosen position selects one Show method below.
            _settingIndex = TSGUIEx.SelectionGrid(Data, _settingIndex, _settingTabString, 4, true, true);
            if(_settingIndex == 0)
            {
                ShowCheat();
            }
            else if(_settingIndex == 1)
            {
                ShowGamePlay();
            }
            else if(_settingIndex == 2)
            {
                ShowLanguage();
            }
            else if(_settingIndex == 3)
            {
                ShowAudio();
            }
            else if(_settingIndex == 4)
            {
                ShowVideo();
            }
            else if(_settingIndex == 5)
            {
                ShowSaveData();
            }
        }
        private void ShowAudio()
        {
            TSGUIEx.TitleLabel(Data, "AUDIO");

            GUILayout.BeginVertical("Box");
            {
                // Labels in this method pick Korean or English by Language. The volume titles use
                // the string table formats instead.
                if(Language == LanguageNames.Korean)
                {
                    TSGUIEx.TitleLabel(Data, ": 배경음 음소거", false, true);
                }
                else
                {
                    TSGUIEx.TitleLabel(Data, ": Music Mute", false, true);
                }
                // The toggle's result is assigned back every frame, so GameSetting always holds
                // the value that is shown.
                Singleton<GameSetting>.Instance.Audio.MuteMusic = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Audio.MuteMusic);

                if(Language == LanguageNames.Korean)
                {
                    TSGUIEx.TitleLabel(Data, ": 효과음 음소거", false, true);
                }
                else
                {
                    TSGUIEx.TitleLabel(Data, ": SFX Mute", false, true);
                }
                Singleton<GameSetting>.Instance.Audio.MuteSFX = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Audio.MuteSFX);

                GUILayout.Space(10);
                TSGUIEx.TitleLabel(Data, string.Format(_masteVolumeFormat, Singleton<GameSetting>.Instance.Audio.MasterVolume.GetPercentString()), false, true);
                // Sliders are limited to 0..1, and the title above shows the value as a percent.
                Singleton<GameSetting>.Instance.Audio.MasterVolume = GUILayout.HorizontalSlider(Singleton<GameSetting>.Instance.Audio.MasterVolume, 0f, 1f);

                TSGUIEx.TitleLabel(Data, string.Format(_musicVolumeFormat, Singleton<GameSetting>.Instance.Audio.MusicVolume.GetPercentString()), false, true);
                Singleton<GameSetting>.Instance.Audio.MusicVolume = GUILayout.HorizontalSlider(Singleton<GameSetting>.Instance.Audio.MusicVolume, 0f, 1f);

                TSGUIEx.TitleLabel(Data, string.Format(_ambienceVolumeFormat, Singleton<GameSetting>.Instance.Audio.AmbienceVolume.GetPercentString()), false, true);
                Singleton<GameSetting>.Instance.Audio.AmbienceVolume = GUILayout.HorizontalSlider(Singleton<GameSetting>.Instance.Audio.AmbienceVolume, 0f, 1f);
                if(Language == LanguageNames.Korean)
                {
                    TSGUIEx.ContentLabel(Data, "환경음은 배경음 볼륨에 영향을 받습니다. 환경음 볼륨을 설정하면 배경음 볼륨에 곱연산되어 적용됩니다.");
                }
                else
                {
                    TSGUIEx.ContentLabel(Data, "The ambient is affected by the Music volume. If you set the ambient volume, it will be multiplied by the Music volume.");
                }

                TSGUIEx.TitleLabel(Data, string.Format(_soundVolumeFormat, Singleton<GameSetting>.Instance.Audio.SFXVolume.GetPercentString()), false, true);
                Singleton<GameSetting>.Instance.Audio.SFXVolume = GUILayout.HorizontalSlider(Singleton<GameSetting>.Instance.Audio.SFXVolume, 0f, 1f);
            }
            GUILayout.EndVertical();
        }

        /// <summary>
        /// Each cheat is a toggle bound to a flag on GameSetting.Cheat, followed by a label that
        /// describes it.
        /// </summary>
        private void ShowCheat()
        {
            GUILayout.BeginVertical("Box");
            {
                if(Language == LanguageNames.Korean)
                {
                    TSGUIEx.TitleLabel(Data, "게임 치트");
                }
                else
                {
                    TSGUIEx.TitleLabel(Data, "Game Cheat");
                }

                GUILayout.BeginHorizontal();
                {
                    // Like every row here, the new toggle value is stored in the flag on the same
                    // frame it is clicked.
                    Singleton<GameSetting>.Instance.Cheat.InfinityDamage = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.InfinityDamage);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 플레이어의 모든 공격으로 적을 처형합니다.", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Execute enemies on all player attacks.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Cheat.PercentDamage = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.PercentDamage);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 플레이어의 공격이 적의 최대 생명력의 10%의 피해를 줍니다.", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Your attacks deal 10% of the enemy's maximum life.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Cheat.FixedCritical = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.FixedCritical);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 플레이어의 모든 공격에 확정적인 치명타", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Critical hits for all of the player's attacks.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Cheat.IgnorePassiveTriggerChance = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.IgnorePassiveTriggerChance);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 플레이어의 패시브의 확률을 검사하지 않고 반드시 발동합니다.", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Always triggers the player's passive without checking its chance.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Cheat.NotCostResoure = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.NotCostResoure);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 자원을 소모하지 않습니다.", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Does not consume resource.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Cheat.NoCooldownTime = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.NoCooldownTime);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 기술 재사용을 사용하지 않습니다.", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Disable skill cooldown.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Cheat.ReceiveDamageOnlyOne = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.ReceiveDamageOnlyOne);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 플레이어가 받는 모든 피해를 1로 설정합니다.", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Set all damage taken by the player to 1.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Cheat.NotDead = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.NotDead);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 플레이어가 죽지 않습니다.", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Players don't die.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Cheat.NotCrowdControl = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.NotCrowdControl);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 플레이어가 군중제어기에 면역됩니다.", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Players are immune to crowd control.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Cheat.DontDropItem = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.DontDropItem);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 적이 아이템을 드랍하지 않습니다.", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Enemies don't drop items.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Cheat.FullPotions = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Cheat.FullPotions);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 물약을 사용해도 소모되지 않습니다.", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Potions are not consumed when used.", false, true);
                    }
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndVertical();
        }
        private void ShowGamePlay()
        {
            GUILayout.BeginVertical("Box");
            {
                TSGUIEx.TitleLabel(Data, JsonDataManager.FindStringClone("Option_GameSetting"), true, true);

                GUILayout.BeginHorizontal();
                {
                    // Labels in this box come from the string table rather than fixed Korean and
                    // English text.
                    Singleton<GameSetting>.Instance.Play.CameraShake = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.CameraShake);
                    TSGUIEx.ContentLabel(Data, JsonDataManager.FindStringClone("Option_CameraShake"), false, true);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Play.Vibration = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.Vibration);
                    TSGUIEx.ContentLabel(Data, JsonDataManager.FindStringClone("Option_Vibration"), false, true);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Play.ShowItemOptionRange = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.ShowItemOptionRange);
                    TSGUIEx.ContentLabel(Data, JsonDataManager.FindStringClone("Option_ItemOptionRange"), false, true);
                }
                GUILayout.EndHorizontal();
          
                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Play.UseTutorial = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.UseTutorial);
                    TSGUIEx.ContentLabel(Data, JsonDataManager.FindStringClone("Option_Tutorial"), false, true);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Play.UseDamageText = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.UseDamageText);
                    TSGUIEx.ContentLabel(Data, JsonDataManager.FindStringClone("Option_DamageText"), false, true);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Play.UseStateEffectText = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.UseStateEffectText);
                    TSGUIEx.ContentLabel(Data, JsonDataManager.FindStringClone("Option_StateEffectText"), false, true);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Play.UseMonsterGauge = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.UseMonsterGauge);
                    TSGUIEx.ContentLabel(Data, JsonDataManager.FindStringClone("Option_MonsterGauge"), false, true);
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    // The label for this toggle is drawn only when Language is Korean.
                    Singleton<GameSetting>.Instance.Play.ShowMonsterLifeText = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.ShowMonsterLifeText);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, JsonDataManager.FindStringClone("Option_MonsterGaugeText"), false, true);
                    }
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndVertical();

            ShowGamePlayForDeveloper();
        }

        /// <summary>
        /// Switches meant for developers, also written straight into GameSetting.Play.
        /// </summary>
        private void ShowGamePlayForDeveloper()
        {
            GUILayout.BeginVertical("Box");
            {
                TSGUIEx.TitleLabel(Data, "For Developer", true, true);

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Play.ShowInvulnerableRenderer = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.ShowInvulnerableRenderer);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 플레이어 무적시 아웃라인으로 표시합니다", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Mark player invulnerable as outlined.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Play.ShowMonsterAttackCooldown = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.ShowMonsterAttackCooldown);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": 몬스터의 공격 재사용 대기 게이지를 사용합니다", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Use the monster's attack cooldown gauge.", false, true);
                    }
                }
                GUILayout.EndHorizontal();

                GUILayout.BeginHorizontal();
                {
                    Singleton<GameSetting>.Instance.Play.HideUserInterface = TSGUIEx.ToggleButton(Data, Singleton<GameSetting>.Instance.Play.HideUserInterface);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, ": UI를 모두 숨깁니다", false, true);
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, ": Hide UI All", false, true);
                    }
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndVertical();
        }
        private void ShowLanguage()
        {
            GUILayout.BeginVertical("Box");
            {
                TSGUIEx.TitleLabel(Data, JsonDataManager.FindStringClone("Option_Language"));
                GUILayout.Space(10);

                GUILayout.BeginHorizontal();
                {
                    // The change goes through the setting's SetLanguage method, not through this
                    // window's Language.
                    TSGUIEx.Button(Data, "한국어", () =>
                    {
                        Singleton<GameSetting>.Instance.Language.SetLanguage(LanguageNames.Korean);
                    });
                    TSGUIEx.Button(Data, "English", () =>
                    {
                        Singleton<GameSetting>.Instance.Language.SetLanguage(LanguageNames.English);
                    });
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndVertical();
        }

        /// <summary>
        /// Three fixed profile slots, numbered from 1 on screen while the indexes start at 0.
        /// SelectedProfileIndex 0 is shown as (1).
        /// </summary>
        private void ShowSaveData()
        {
            TSGUIEx.TitleLabel(Data, "프로필 설정");
            TSGUIEx.ContentLabel(Data, $"현재 프로필: ({GameApp.Instance.data.SelectedProfileIndex + 1})");

            // Saves the game data through GameApp on click.
            TSGUIEx.Button(Data, "현재 프로필 저장", GameApp.Instance.SaveGameData);

            for(int i = 0; i < 3; i++)
            {
                GUILayout.BeginVertical("Box");
                {
                    GUILayout.Space(10);
                    TSGUIEx.ContentLabel(Data, $"{i + 1} 번째 프로필");

                    // An empty slot offers only creation. A filled slot offers Select (unless it
                    // is the current slot) and Delete.
                    if(GameApp.Instance.data.FindProfile(i) == null)
                    {
                        CreateProfile(i);
                    }
                    else
                    {
                        if(i != GameApp.Instance.data.SelectedProfileIndex)
                        {
                            SelectProfile(i);
                        }

                        DeleteProfile(i);
                    }
                }
                GUILayout.EndVertical();
            }
        }

        /// <summary>
        /// Creates the profile and selects it, without restarting the stage.
        /// </summary>
        private void CreateProfile(int index)
        {
            TSGUIEx.Button(Data, "생성", () =>
            {
                GameApp.Instance.data.CreateProfile(index);
                GameApp.Instance.data.SelectProfile(index);
            });
        }
        /// <summary>
        /// Selects the profile, then sends the stage move event to restart the stage.
        /// </summary>
        private void SelectProfile(int index) 
        {
            GUILayout.BeginHorizontal();
            {
                TSGUIEx.Button(Data, "선택", () =>
                {
                    GameApp.Instance.data.SelectProfile(index);
                    RestartStage();
                });
                TSGUIEx.ContentLabel(Data, ": 스테이지를 재시작합니다.");
            }
            GUILayout.EndHorizontal();
        }
        /// <summary>
        /// Deleting the current profile restarts the stage. Deleting another profile restarts only
        /// if no profile is selected afterwards (index below 0); slot 0 is then created and
        /// selected first.
        /// </summary>
        private void DeleteProfile(int index)
        {
            GUILayout.BeginHorizontal();
            {
                TSGUIEx.Button(Data, "삭제", () =>
                {
                    if(index == GameApp.Instance.data.SelectedProfileIndex)
                    {
                        GameApp.Instance.data.DeleteProfile(index);
                        RestartStage();
                    }
                    else
                    {
                        GameApp.Instance.data.DeleteProfile(index);
                        if(GameApp.Instance.data.SelectedProfileIndex < 0)
                        {
                            GameApp.Instance.data.CreateProfile(0);
                            GameApp.Instance.data.SelectProfile(0);
                            RestartStage();
                        }
                    }
                });
                TSGUIEx.ContentLabel(Data, ": 삭제한 프로필이 현재 프로필이라면 스테이지를 재시작합니다.");
            }
            GUILayout.EndHorizontal();
        }

        private void RestartStage()
        {
            // NOTE : 프로필을 재시작해야하지만, 편의상 그냥 스테이지만 재시작한다.
            GlobalEvent.Send(GlobalEventType.MOVE_TO_STAGE);
        }

        private void ShowVideo()
        {
            TSGUIEx.TitleLabel(Data, "Video");
            GUILayout.BeginHorizontal();
            {
                // VSync is flipped by the setting's own method, and the label shows the state read
                // back on this frame.
                TSGUIEx.Button(Data, JsonDataManager.FindStringClone("Option_VSync"), Singleton<GameSetting>.Instance.Video.SwitchVSync, false);
                if(Singleton<GameSetting>.Instance.Video.UseVSync)
                {
                    TSGUIEx.ContentLabel(Data, ": On");
                }
                else
                {
                    TSGUIEx.ContentLabel(Data, ": Off");
                }
            }
            GUILayout.EndHorizontal();
            GUILayout.Space(10);

            TSGUIEx.TitleLabel(Data, "Screen Mode");
            GUILayout.BeginHorizontal();
            {
                TSGUIEx.Button(Data, JsonDataManager.FindStringClone("Option_FullScreen"), () =>
                {
                    // Screen mode buttons write straight to Unity's Screen.fullScreenMode.
                    Screen.fullScreenMode = FullScreenMode.FullScreenWindow;
                }, false);
                TSGUIEx.Button(Data, JsonDataManager.FindStringClone("Option_ExclusiveFullScreen"), () =>
                {
                    Screen.fullScreenMode = FullScreenMode.ExclusiveFullScreen;
                }, false);
                TSGUIEx.Button(Data, JsonDataManager.FindStringClone("Option_Windowed"), () =>
                {
                    Screen.fullScreenMode = FullScreenMode.Windowed;
                }, false);
            }
            GUILayout.EndHorizontal();
            GUILayout.Space(10);

            TSGUIEx.TitleLabel(Data, JsonDataManager.FindStringClone("Option_Resolution"));
            GUILayout.BeginHorizontal();
            {
                TSGUIEx.Button(Data, "1128x634", () =>
                {
                    // Each size keeps full screen unless the current mode is Windowed, in which
                    // case the window stays windowed.
                    Screen.SetResolution(1128, 634, Screen.fullScreenMode != FullScreenMode.Windowed);
                });
                TSGUIEx.Button(Data, "1280x720 (HD)", () =>
                {
                    Screen.SetResolution(1280, 720, Screen.fullScreenMode != FullScreenMode.Windowed);
                });
                TSGUIEx.Button(Data, "1366x768", () =>
                {
                    Screen.SetResolution(1366, 768, Screen.fullScreenMode != FullScreenMode.Windowed);
                });
                TSGUIEx.Button(Data, "1600x900", () =>
                {
                    Screen.SetResolution(1600, 900, Screen.fullScreenMode != FullScreenMode.Windowed);
                });
            }
            GUILayout.EndHorizontal();

            GUILayout.BeginHorizontal();
            {
                TSGUIEx.Button(Data, "1920x1080(FHD)", () =>
                {
                    Screen.SetResolution(1920, 1080, Screen.fullScreenMode != FullScreenMode.Windowed);
                });
                TSGUIEx.Button(Data, "2560x1440(QHD)", () =>
                {
                    Screen.SetResolution(2560, 1440, Screen.fullScreenMode != FullScreenMode.Windowed);
                });
                TSGUIEx.Button(Data, "3840x2160", () =>
                {
                    Screen.SetResolution(3840, 2160, Screen.fullScreenMode != FullScreenMode.Windowed);
                });
            }
            GUILayout.EndHorizontal();
            GUILayout.Space(10);

            TSGUIEx.TitleLabel(Data, "Mouse Visible");
            GUILayout.BeginHorizontal();
            {
                TSGUIEx.Button(Data, "Visible", () =>
                {
                    // Cursor visibility and size go through the CursorManager singleton. The size
                    // buttons pass a scale of 1, 2 or 3.
                    Singleton<CursorManager>.Instance.SetVisible();
                });
                TSGUIEx.Button(Data, "Invisible", () =>
                {
                    Singleton<CursorManager>.Instance.SetInvisible();
                });
            }
            GUILayout.EndHorizontal();
            GUILayout.Space(10);

            TSGUIEx.TitleLabel(Data, "Mouse Scale");
            GUILayout.BeginHorizontal();
            {
                TSGUIEx.Button(Data, "X1", () =>
                {
                    Singleton<CursorManager>.Instance.SetCursorSize(1f);
                });
                TSGUIEx.Button(Data, "X2", () =>
                {
                    Singleton<CursorManager>.Instance.SetCursorSize(2f);
                });
                TSGUIEx.Button(Data, "X3", () =>
                {
                    Singleton<CursorManager>.Instance.SetCursorSize(3f);
                });
            }
            GUILayout.EndHorizontal();
        }
        #endregion
        #endregion
    }
}
