/*
 * Builds the LOG section, which has two tabs. The Tags tab edits a log setting asset: one button
 * per log tag switches that tag on or off, two buttons switch all tags at once, and further
 * buttons turn the static Log class's levels on and off. The Console tab lists messages caught
 * from Unity's Application.logMessageReceived event, which is subscribed only while the component
 * is enabled and is kept in a bounded list. The asset is loaded in InitializeLog, and ShowLog
 * loads it again if it is still null.
 */
using System;
using System.Collections.Generic;
using ObmeRix.Data;
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    public partial class DeveloperGUI
    {
        #region Console
        /// <summary>
        /// Limit for _messages. HandleLog drops the oldest entry once the count is above it.
        /// </summary>
        private const int MESSAGE_CAPACITY = 500;

        /// <summary>
        /// One captured log entry. The stack trace is kept together with the text and the type.
        /// </summary>
        private struct ConsoleMessage
        {
            public readonly string message;
            public readonly string stackTrace;
            public readonly UnityEngine.LogType type;

            public ConsoleMessage(string message, string stackTrace, LogType type)
            {
                this.message = message;
                this.stackTrace = stackTrace;
                this.type = type;
            }
        }

        /// <summary>
        /// Tab labels: position 0 holds the tag controls and position 1 the console.
        /// </summary>
        private string[] _tabStrings = new string[] { "Tags", "Console" };
        /// <summary>
        /// Oldest first. HandleLog adds to it and ShowConsole reads it on every frame.
        /// </summary>
        private List<ConsoleMessage> _messages = new List<ConsoleMessage>();
        
        protected override void OnEnabled()
        {
            base.OnEnabled();

            // Subscribed here and removed in OnDisabled, so a disabled window collects nothing and
            // enabling it again does not add a second handler.
            Application.logMessageReceived += HandleLog;
        }
        protected override void OnDisabled()
        {
            base.OnDisabled();

            Application.logMessageReceived -= HandleLog;
        }
        private void HandleLog(string message, string stackTrace, LogType type)
        {
            var consoleMessage = new ConsoleMessage(message, stackTrace, type);

            // The count is checked before the add, so a full list stays at MESSAGE_CAPACITY + 1
            // entries: at 501, one is removed and one is added.
            if(_messages.Count > MESSAGE_CAPACITY)
            {
                _messages.RemoveAt(0);
            }

            _messages.Add(consoleMessage);
        }


        /// <summary>
        /// Lists the collected messages oldest first, errors and exceptions in red and warnings
        /// in yellow.
        /// </summary>
        private void ShowConsole()
        {
            GUILayout.BeginVertical("Box");
            {
                for (int i = 0; i < _messages.Count; i++)
                {
                    // Assert is grouped with errors. Types not listed, such as Log, use the
                    // default label colour.
                    switch (_messages[i].type)
                    {
                        case LogType.Error:
                        case LogType.Exception:
                        case LogType.Assert:
                            TSGUIEx.ContentLabel(Data, _messages[i].message, Color.red);
                            break;
                        case LogType.Warning:
                            TSGUIEx.ContentLabel(Data, _messages[i].message, Color.yellow);
                            break;
                        default:
                            TSGUIEx.ContentLabel(Data, _messages[i].message);
                            break;
                    }
                }
            }
            GUILayout.EndVertical();
        }
        #endregion

        #region Log
        private LogSettingAsset _logAsset;
        private int _tabIndex;

        private void InitializeLog()
        {
            // ShowLog calls this again while the asset is still null.
            _logAsset = ScriptableDataManager.GetLogSetting();
        }

        private void ShowLog()
        {
            if(_logAsset == null)
            {
                InitializeLog();
            }

            TSGUIEx.ContentLabel(Data, "Set the types of logs to enable.");

            // Tab 0 draws the tag and level controls and returns early, so the console is drawn
            // only on tab 1.
            _tabIndex = TSGUIEx.SelectionGrid(Data, _tabIndex, _tabStrings, 2, true, true);
            if(_tabIndex == 0)
            {
                ShowAllLogControl();
                ShowLogToggles();
                ShowLogLevel();
                return;
            }
            ShowConsole();
        }

        private void ShowAllLogControl()
        {
            GUILayout.BeginVertical("Box");
            {
                GUILayout.BeginHorizontal();
                {
                    // These buttons call the asset's methods directly, so the change applies on
                    // the frame of the click.
                    TSGUIEx.Button(Data, "Switch On All.", _logAsset.ExternSwitchOnAll);
                    TSGUIEx.Button(Data, "Switch Off All.", _logAsset.ExternSwitchOffAll);
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndVertical();
        }
        /// <summary>
        /// Draws one toggle per tag, grouped under titles. Each Begin/EndHorizontal pair forms one
        /// row of up to five toggles, and a tag not named here has no toggle.
        /// </summary>
        private void ShowLogToggles()
        {
            GUILayout.BeginVertical("Box");
            {
                TSGUIEx.TitleLabel(Data, "Character", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Character);
                    ShowLogToggle(LogTags.CharacterSpawn);
                    ShowLogToggle(LogTags.Ability);
                    ShowLogToggle(LogTags.Detect);
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Physics);
                    ShowLogToggle(LogTags.ForceVelocity);
                    ShowLogToggle(LogTags.Blink);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "Battle", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Battle);
                    ShowLogToggle(LogTags.Attack);
                    ShowLogToggle(LogTags.Damage);
                    ShowLogToggle(LogTags.Skill);
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Passive);
                    ShowLogToggle(LogTags.PassiveTrigger);
                    ShowLogToggle(LogTags.Buff);
                    ShowLogToggle(LogTags.State);
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Projectile);
                    ShowLogToggle(LogTags.Stat);
                    ShowLogToggle(LogTags.Vital);
                    ShowLogToggle(LogTags.BattleResource);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "AI", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.AI_Action);
                    ShowLogToggle(LogTags.AI_Decision);
                    ShowLogToggle(LogTags.AI_Transition);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "Data", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Data);
                    ShowLogToggle(LogTags.JsonData);
                    ShowLogToggle(LogTags.ScriptableData);
                    ShowLogToggle(LogTags.GameData);
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.GamePref);
                    ShowLogToggle(LogTags.Resource);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "Interaction", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.AreaEvent);
                    ShowLogToggle(LogTags.Interaciton);
                    ShowLogToggle(LogTags.NPC);
                    ShowLogToggle(LogTags.DropObject);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "MapObject", false, false);
                // Groups with a single tag are drawn without a horizontal row.
                ShowLogToggle(LogTags.Portal);

                TSGUIEx.TitleLabel(Data, "Renderer", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Animation);
                    ShowLogToggle(LogTags.Renderer);
                    ShowLogToggle(LogTags.Effect);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "Setting", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Audio);
                    ShowLogToggle(LogTags.Camera);
                    ShowLogToggle(LogTags.Global);
                    ShowLogToggle(LogTags.Input);
                    ShowLogToggle(LogTags.Cursor);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "Inventory", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Item);
                    ShowLogToggle(LogTags.ItemDrop);
                    ShowLogToggle(LogTags.ItemEquip);
                    ShowLogToggle(LogTags.ItemOption);
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Currency);
                    ShowLogToggle(LogTags.Weapon);
                    ShowLogToggle(LogTags.Relic);
                    ShowLogToggle(LogTags.Prayers);
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Potion);
                    ShowLogToggle(LogTags.Elixir);
                    ShowLogToggle(LogTags.Food);
                    ShowLogToggle(LogTags.Essence);
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.SoulGem);
                    ShowLogToggle(LogTags.Recipe);
                    ShowLogToggle(LogTags.Sell);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "Quest", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Quest);
                    ShowLogToggle(LogTags.QuestCondition);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "Stage", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.Tile);
                    ShowLogToggle(LogTags.Stage);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "Timeline", false, false);
                ShowLogToggle(LogTags.Timeline);

                TSGUIEx.TitleLabel(Data, "UI", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.UI);
                    ShowLogToggle(LogTags.UI_Gauge);
                    ShowLogToggle(LogTags.UI_Popup);
                    ShowLogToggle(LogTags.UI_Details);
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.UI_Inventory);
                    ShowLogToggle(LogTags.UI_Skill);
                    ShowLogToggle(LogTags.UI_SelectEvent);
                }
                GUILayout.EndHorizontal();
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.TradePopup_DataFlow);
                    ShowLogToggle(LogTags.TradePopup_SearchSlot);
                    ShowLogToggle(LogTags.BookOfRunes);
                    ShowLogToggle(LogTags.HUDCharacter);
                    ShowLogToggle(LogTags.PromotionPopup);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "WorldMap", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.WorldMapPopup_Input);
                    ShowLogToggle(LogTags.WorldMapPopup_Data);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "Inventory", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.InventoryPopup_DataFlow);
                    ShowLogToggle(LogTags.InventoryPopup_Search);
                    ShowLogToggle(LogTags.InventoryPopup_Equip);
                    ShowLogToggle(LogTags.InventoryPopup_Relic);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "String", false, false);
                GUILayout.BeginHorizontal();
                {
                    ShowLogToggle(LogTags.String);
                    ShowLogToggle(LogTags.Setting);
                }
                GUILayout.EndHorizontal();

                TSGUIEx.TitleLabel(Data, "Develop", false, false);
                ShowLogToggle(LogTags.Develop);
            }
            GUILayout.EndVertical();
        }
        private void ShowLogToggle(LogTags logTag)
        {
            string description = GetDescription(logTag);
            // Find reports whether the tag is on. An enabled tag is drawn in the selection colour
            // and a click switches it off; a disabled tag is drawn in white and a click switches
            // it on.
            if(_logAsset.Find(logTag))
            {
                string text = string.Empty;
                // With Korean as the setting's language, the label is the text from
                // GetDescription; with any other language, it is the enum name.
                if(Singleton<GameSetting>.Instance.Language.Name == LanguageNames.Korean)
                {
                    text = description.ToColorString(TSColors.Select);
                }
                else
                {
                    text = logTag.ToString().ToColorString(TSColors.Select);
                }

                TSGUIEx.Button(Data, text, () =>
                {
                    _logAsset.SwitchOff(logTag);
                });
            }
            else
            {
                string text = string.Empty;
                if(Singleton<GameSetting>.Instance.Language.Name == LanguageNames.Korean)
                {
                    text = description.ToColorString(TSColors.White);
                }
                else
                {
                    text = logTag.ToString().ToColorString(TSColors.White);
                }
                
                TSGUIEx.Button(Data, text, () =>
                {
                    _logAsset.SwitchOn(logTag);
                });
            }
        }
        /// <summary>
        /// Returns the Korean label for each tag in the toggle grid.
        /// </summary>
        private string GetDescription(LogTags logTag)
        {
            switch(logTag)
            {
                case LogTags.Character:
                    return "(캐릭터)";
                case LogTags.CharacterSpawn:
                    return "(캐릭터 생성)";
                case LogTags.Ability:
                    return "(캐릭터 능력)";
                case LogTags.Detect:
                    return "(탐지)";
                case LogTags.Physics:
                    return "(물리)";
                case LogTags.ForceVelocity:
                    return "(강제이동)";
                case LogTags.Blink:
                    return "(순간이동)";
                case LogTags.Battle:
                    return "(전투)";
                case LogTags.Attack:
                    return "(공격)";
                case LogTags.Damage:
                    return "(피해량 계산)";
                case LogTags.Skill:
                    return "(기술)";
                case LogTags.Passive:
                    return "(패시브)";
                case LogTags.PassiveTrigger:
                    return "(패시브 발동)";
                case LogTags.Buff:
                    return "(버프)";
                case LogTags.State:
                    return "(상태)";
                case LogTags.Projectile:
                    return "(발사체)";
                case LogTags.Stat:
                    return "(능력치)";
                case LogTags.Vital:
                    return "(전투 자원)";
                case LogTags.Effect:
                    return "(이펙트)";
                case LogTags.AI_Action:
                    return "(AI 행동)";
                case LogTags.AI_Decision:
                    return "(AI 결정)";
                case LogTags.AI_Transition:
                    return "(AI 상태전환)";
                case LogTags.Data:
                    return "(데이터)";
                case LogTags.JsonData:
                    return "(Json)";
                case LogTags.ScriptableData:
                    return "(에셋 데이터)";
                case LogTags.GameData:
                    return "(세이브 데이터)";
                case LogTags.GamePref:
                    return "(임시 데이터)";
                case LogTags.Resource:
                    return "(리소스)";
                case LogTags.AreaEvent:
                    return "(영역 이벤트)";
                case LogTags.Interaciton:
                    return "(상호작용)";
                case LogTags.NPC:
                    return "(NPC)";
                case LogTags.DropObject:
                    return "(드랍 오브젝트)";
                case LogTags.Portal:
                    return "(포탈)";
                case LogTags.Animation:
                    return "(애니메이션)";
                case LogTags.Renderer:
                    return "(랜더러)";
                case LogTags.Audio:
                    return "(음향)";
                case LogTags.Camera:
                    return "(카메라)";
                case LogTags.Global:
                    return "(글로벌 이벤트)";
                case LogTags.Input:
                    return "(입력)";
                case LogTags.Cursor:
                    return "(마우스 커서)";
                case LogTags.Currency:
                    return "(재화)";
                case LogTags.ItemDrop:
                    return "(아이템 드랍)";
                case LogTags.Item:
                    return "(아이템)";
                case LogTags.Weapon:
                    return "(무기)";
                case LogTags.Relic:
                    return "(유물)";
                case LogTags.Potion:
                    return "(물약)";
                case LogTags.Recipe:
                    return "( 조리법)";
                case LogTags.Food:
                    return "(요리)";
                case LogTags.Elixir:
                    return "(비약)";
                case LogTags.Essence:
                    return "(정수)";
                case LogTags.SoulGem:
                    return "(영혼 정수)";
                case LogTags.Sell:
                    return "(판매)";
                case LogTags.Quest:
                    return "(퀘스트)";
                case LogTags.QuestCondition:
                    return "(퀘스트 조건)";
                case LogTags.Tile:
                    return "(타일)";
                case LogTags.Stage:
                    return "(스테이지)";
                case LogTags.Timeline:
                    return "(타임라인)";
                case LogTags.UI:
                    return "(UI)";
                case LogTags.UI_Gauge:
                    return "(UI 게이지)";
                case LogTags.UI_Popup:
                    return "(UI 팝업)";
                case LogTags.UI_Details:
                    return "(UI 상세정보)";
                case LogTags.UI_Inventory:
                    return "(인벤토리)";
                case LogTags.UI_Skill:
                    return "(기술 트리)";
                case LogTags.TradePopup_DataFlow:
                    return "(거래 - 데이터 경로)";
                case LogTags.TradePopup_SearchSlot:
                    return "(거래 - 슬롯 탐색)";
                case LogTags.BookOfRunes:
                    return "(룬 조합서)";
                case LogTags.HUDCharacter:
                    return "캐릭터 HUD";
                case LogTags.PromotionPopup:
                    return "전직 팝업";
                case LogTags.WorldMapPopup_Input:
                    return "입력";
                case LogTags.WorldMapPopup_Data:
                    return "데이터";
                case LogTags.InventoryPopup_DataFlow:
                    return "(이벤트)";
                case LogTags.InventoryPopup_Search:
                    return "(탐색)";
                case LogTags.InventoryPopup_Equip:
                    return "(장착)";
                case LogTags.InventoryPopup_Relic:
                    return "(유물)";
                case LogTags.String:
                    return "(텍스트)";
                case LogTags.Setting:
                    return "(설정)";
                case LogTags.Develop:
                    return "(개발용)";
                default:

                    // Tags without a case here return their enum name, so every tag still gets a
                    // label.
                    return logTag.ToString();
            }
        }

        /// <summary>
        /// Toggles the asset's LoadString flag. The toggle's result is written back to the asset on
        /// every frame.
        /// </summary>
        private void ShowLogString()
        {
            GUILayout.BeginVertical("Box");
            {
                TSGUIEx.ContentLabel(Data, "스트링 데이터를 읽어와 로그를 씁니다.");
                _logAsset.LoadString = TSGUIEx.ToggleButton(Data, _logAsset.LoadString);
            }
            GUILayout.EndVertical();
        }

        /// <summary>
        /// Each of the four levels has a button, tinted light green when the level is on and gray
        /// when it is off. A click flips that level through Log's Switch methods.
        /// </summary>
        private void ShowLogLevel()
        {
            TSGUIEx.TitleLabel(Data, "Turn levels in logs on and off.");
            GUILayout.BeginVertical("Box");
            {
                GUILayout.BeginHorizontal();
                {
                    if(Log.LevelError)
                    {
                        TSGUIEx.Button(Data, "Error".ToColorString(TSColors.LightGreen), Log.SwitchLogLevelError);
                    }
                    else
                    {
                        TSGUIEx.Button(Data, "Error".ToColorString(TSColors.Gray), Log.SwitchLogLevelError);
                    }

                    if(Log.LevelWarning)
                    {
                        TSGUIEx.Button(Data, "Warning".ToColorString(TSColors.LightGreen), Log.SwitchLogLevelWarning);
                    }
                    else
                    {
                        TSGUIEx.Button(Data, "Warning".ToColorString(TSColors.Gray), Log.SwitchLogLevelWarning);
                    }

                    if(Log.LevelInfo)
                    {
                        TSGUIEx.Button(Data, "Info".ToColorString(TSColors.LightGreen), Log.SwitchLogLevelInfo);
                    }
                    else
                    {
                        TSGUIEx.Button(Data, "Info".ToColorString(TSColors.Gray), Log.SwitchLogLevelInfo);
                    }

                    if(Log.LevelProgress)
                    {
                        TSGUIEx.Button(Data, "Progress".ToColorString(TSColors.LightGreen), Log.SwitchLogLevelProgress);
                    }
                    else
                    {
                        TSGUIEx.Button(Data, "Progress".ToColorString(TSColors.Gray), Log.SwitchLogLevelProgress);
                    }
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndVertical();

            TSGUIEx.TitleLabel(Data, "Set Log Level");
            GUILayout.BeginVertical("Box");
            {
                GUILayout.BeginHorizontal();
                {
                    // All and Off set every level at once.
                    TSGUIEx.Button(Data, "All", Log.SetLogLevelAll);
                    TSGUIEx.Button(Data, "Off", Log.SetLogLevelOff);
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.EndVertical();
        }
        #endregion
    }
}
