/*
 * Builds the PLAYER CHARACTER section, with Class, Level and Skill tabs. Setup sorts every valid,
 * unblocked skill from the JSON data into lists: the current character's own skills, and for all
 * other skills a relic, synergy, essence or legendary list. It then builds a GUISkillContent for
 * each skill with its level and description. The Skill tab draws those lists, each entry with a
 * sprite at a position computed by hand, its texts, and Learn, Purchase or Reset buttons that
 * change the character's skills and then update the cached content. The lists depend on the
 * current character, and the force-update button reruns the whole setup.
 */
using System;
using System.Collections.Generic;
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
        #region Player
        #region Initialize
        private bool _isInitializedPlayer;
        private string[] _characterTabs;
        private int _characterTabIndex;
        private string[] _categoryTabs;
        private int _categoryTabIndex;
        /// <summary>
        /// Shared scratch reference that SetupSkillContent and ShowSkillContents overwrite. It
        /// holds the last skill looked up.
        /// </summary>
        private VSkill _skillInfo;

        private void InitializePlayerCharacter()
        {
            SetupCharacterString();
            LoadSkillData();
            SetupSkillContents();

            _isInitializedPlayer = true;
        }

        private void SetupCharacterString()
        {
            _characterTabs = new string[] { "Class", "Level", "Skill" };

            // Position 0 is relabelled All. Later positions serve as category filter positions and
            // as labels for the auto-assign buttons.
            SkillCategories[] skillCategories = TSEnumEx.GetValues<SkillCategories>(false);

            _categoryTabs = new string[skillCategories.Length];
            _categoryTabs[0] = "All";

            for(int i = 1; i < skillCategories.Length; i++)
            {
                _categoryTabs[i] = StringGetter.GetString(skillCategories[i]);
            }
        }

        private void LoadSkillData()
        {
            LoadCharacterSkillData();
        }
        private void LoadCharacterSkillData()
        {
            // Clears the character, relic, synergy and legendary lists before they are filled
            // again.
            _characterSkillDatas.Clear();
            _relicSkillDatas.Clear();
            _synergySkillDatas.Clear();
            _legendarySkillDatas.Clear();

            SkillNames[] skillNames = TSEnumEx.GetValues<SkillNames>(true);
            for(int s = 0; s < skillNames.Length; s++)
            {
                SkillData skillClone = JsonDataManager.FindSkillDataClone(skillNames[s]);
                if(DataValidator.IsValid(skillClone) == false || skillClone.IsBlock == true)
                {
                    continue;
                }
                // A skill listed for the current character goes into the character list only if it
                // has a category. Otherwise it is not listed.
                if(skillClone.ContainsCharacter(CharacterInfo.Name))
                {
                    if(skillClone.Category != SkillCategories.None)
                    {
                        _characterSkillDatas.Add(skillClone);
                    }
                }
                else
                {
                    // Other skills are placed by the first source that is set, in the order relic,
                    // synergy, essence, item. A skill with none of these is not listed.
                    if(skillClone.RelicName != RelicNames.None)
                    {
                        _relicSkillDatas.Add(skillClone);
                    }
                    else if(skillClone.SynergyName != RelicSynergyNames.None)
                    {
                        _synergySkillDatas.Add(skillClone);
                    }
                    else if(skillClone.EssenceName != EssenceNames.None)
                    {
                        _essenceSkillDatas.Add(skillClone);
                    }
                    else if(skillClone.ItemName != ItemNames.None)
                    {
                        _legendarySkillDatas.Add(skillClone);
                    }
                }
            }
        }

        private readonly List<SkillData> _characterSkillDatas = new List<SkillData>();
        private readonly List<SkillData> _elixirSkillDatas = new List<SkillData>();
        private readonly List<SkillData> _essenceSkillDatas = new List<SkillData>();

        private readonly List<SkillData> _relicSkillDatas = new List<SkillData>();
        private readonly List<SkillData> _synergySkillDatas = new List<SkillData>();
        private readonly List<SkillData> _legendarySkillDatas = new List<SkillData>();
        private string[] _skillShowTypes;
        private int _skillShowTypeIndex;

        /// <summary>
        /// Display data for every listed skill, keyed by name. Entries are created once and later
        /// only updated.
        /// </summary>
        private readonly Dictionary<SkillNames, GUISkillContent> _skillContents = new Dictionary<SkillNames, GUISkillContent>();

        private void SetupSkillContents()
        {
            // The labels follow the case order in ShowPlayerSkill, from 0 Character to 5 Essence.
            _skillShowTypes = new string[] { "Character", "Relic", "Relic Synergy", "Legendary", "Elixir", "Essence" };

            // Cleared so that a rerun of setup starts without entries from the previous run.
            _skillContents.Clear();
            SetupSkillContent(_characterSkillDatas);
            SetupSkillContent(_relicSkillDatas);
            SetupSkillContent(_synergySkillDatas);
            SetupSkillContent(_legendarySkillDatas);
            SetupSkillContent(_elixirSkillDatas);
            SetupSkillContent(_essenceSkillDatas);
        }
        private void SetupSkillContent(List<SkillData> skillDatas)
        {
            // Lists that fail DataValidator are skipped.
            if(DataValidator.IsValid(skillDatas) == false)
            {
                return;
            }
            for(int i = 0; i < skillDatas.Count; i++)
            {
                int skillLevel = 0;
                int skillIntLevel = 0;
                SkillNames skillName = skillDatas[i].Name;

                // A learned skill uses its total level for both the level and the description. An
                // unlearned skill shows level 0 but the level 1 description, so its text still
                // describes the first rank.
                _skillInfo = CharacterInfo.Skill.Find(skillName);
                if(_skillInfo != null)
                {
                    skillLevel = _skillInfo.GetTotalLevel();
                    skillIntLevel = _skillInfo.GetTotalLevel();
                }
                else
                {
                    skillLevel = 0;
                    skillIntLevel = 1;
                }

                // Existing content keeps its title, max level and extra text; only the level and
                // the description are refreshed.
                if(_skillContents.ContainsKey(skillName))
                {
                    _skillContents[skillName].Level = skillLevel;
                    _skillContents[skillName].Description = StringGetter.GetDescStringForGUI(skillName, skillIntLevel);
                }
                else
                {
                    GUISkillContent content = new GUISkillContent()
                    {
                        Name = skillName,
                        Level = skillLevel,
                        MaxLevel = skillDatas[i].MaxLevel,
                        Description = StringGetter.GetDescStringForGUI(skillName, skillIntLevel),
                        AdditionalDescription = StringGetter.GetStateEffectDescString(skillDatas[i], true)
                    };
                    content.SetTitle(skillDatas[i]);
                    _skillContents.Add(skillName, content);
                }
            }
        }
        #endregion

        #region Show
        private void ShowPlayer()
        {
            if(_isInitializedPlayer == false)
            {
                InitializePlayerCharacter();
            }

            // Reruns the full setup and rebuilds every skill list for the current character.
            TSGUIEx.Button(Data, "Force the player to update their information.", InitializePlayerCharacter, false);

            // Tab positions: 0 is Class, 1 is Level and 2 is Skill.
            _characterTabIndex = TSGUIEx.SelectionGrid(Data, _characterTabIndex, _characterTabs, 3, true, true);
            switch(_characterTabIndex)
            {
                case 0:
                    ShowPlayerClass();
                    break;
                case 1:
                    ShowPlayerLevel();
                    break;
                case 2:
                    ShowPlayerSkill();
                    break;
                default:
                    break;
            }
        }

        private void ShowPlayerClass()
        {
            TSGUIEx.TitleLabel(Data, "[Select Character]", false, true);
            GUILayout.BeginHorizontal();
            {
                TSGUIEx.Button(Data, StringGetter.GetString(CharacterNames.MagicSwordman), () =>
                {
                    // The class changes only when a different one is picked. The profile adds and
                    // selects the character, then a global event tells listeners that the player
                    // character changed.
                    if(CharacterInfo.Name != CharacterNames.MagicSwordman)
                    {
                        ProfileInfo.AddAndSelectCharacter(CharacterNames.MagicSwordman);
                        GlobalEvent<CharacterNames>.Send(GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED, CharacterNames.MagicSwordman);
                    }
                });
                TSGUIEx.Button(Data, StringGetter.GetString(CharacterNames.Berserker), () =>
                {
                    if(CharacterInfo.Name != CharacterNames.Berserker)
                    {
                        ProfileInfo.AddAndSelectCharacter(CharacterNames.Berserker);
                        GlobalEvent<CharacterNames>.Send(GlobalEventType.GAME_DATA_PLAYER_CHARACTER_CHANGED, CharacterNames.Berserker);
                    }
                });
            }
            GUILayout.EndHorizontal();
            TSGUIEx.ContentLabel(Data, ": button to change to that character's class.");
        }

        private void ShowPlayerLevel()
        {
            GUILayout.BeginVertical();
            TSGUIEx.TitleLabel(Data, "Current Character: " + StringGetter.GetString(CharacterInfo.Name));
            TSGUIEx.ContentLabel(Data, "Level: " + CharacterInfo.Level.ToSelectString(), true);
            GUILayout.Space(10);

            GUILayout.BeginHorizontal();
            {
                // LevelUp adds the given number of levels, while LevelDown takes no count.
                TSGUIEx.Button(Data, "Level 1 Up", () => { CharacterInfo.LevelUp(1); });
                TSGUIEx.Button(Data, "Level 40 Up", () => { CharacterInfo.LevelUp(40); });
                TSGUIEx.Button(Data, "Level 1 Down", () => { CharacterInfo.LevelDown(); });
            }
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();

        }

        private void ShowPlayerSkill()
        {
            _skillShowTypeIndex = TSGUIEx.SelectionGrid(Data, _skillShowTypeIndex, _skillShowTypes, 4, true, true);

            GUILayout.BeginVertical();
            // Positions match _skillShowTypes. Every tab other than Character has a Learn All
            // button, warning text and the list drawn by ShowNonCharacterSkills.
            switch(_skillShowTypeIndex)
            {
                case 0:
                    ShowCharacterSkills();
                    break;
                case 1:
                    GUILayout.BeginVertical("Box");
                    TSGUIEx.Button(Data, "Learn All", LearnRelicSkills, false);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, "이 기능을 사용하여 배운 유물의 기술은 유물 슬롯을 소모하지 않습니다. ".ToWarningString());
                        TSGUIEx.ContentLabel(Data, "이 기능은 오직 개발 후 기술의 정상 작동을 검사하기 위해 사용합니다.".ToWarningString());
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, "Relic skills learned using this feature do not consume Relic slots.".ToWarningString());
                        TSGUIEx.ContentLabel(Data, "Use this feature only to check the proper operation of the skill after development.".ToWarningString());
                    }
                    ShowNonCharacterSkills(_relicSkillDatas);
                    GUILayout.EndVertical();
                    break;
                case 2:
                    GUILayout.BeginVertical("Box");
                    TSGUIEx.Button(Data, "Learn All", LearnSynergySkills, false);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, "이 기능을 사용하여 배운 유물 조화 기술은 유물 슬롯을 소모하지 않습니다. ".ToWarningString());
                        TSGUIEx.ContentLabel(Data, "이 기능은 오직 개발 후 기술의 정상 작동을 검사하기 위해 사용합니다.".ToWarningString());
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, "Relic Synergy skills learned using this feature do not consume Relic slots.".ToWarningString());
                        TSGUIEx.ContentLabel(Data, "Use this feature only to check the proper operation of the skill after development.".ToWarningString());
                    }
                    ShowNonCharacterSkills(_synergySkillDatas);
                    GUILayout.EndVertical();
                    break;
                case 3:
                    GUILayout.BeginVertical("Box");
                    TSGUIEx.Button(Data, "Learn All", LearnLegendarySkills, false);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, "이 기능은 오직 개발 후 기술의 정상 작동을 검사하기 위해 사용합니다.".ToWarningString());
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, "Use this feature only to check the proper operation of the skill after development.".ToWarningString());
                    }
                    ShowNonCharacterSkills(_legendarySkillDatas);
                    GUILayout.EndVertical();
                    break;
                case 4:
                    GUILayout.BeginVertical("Box");
                    TSGUIEx.Button(Data, "Learn All", LearnElixirSkills, false);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, "이 기능은 오직 개발 후 기술의 정상 작동을 검사하기 위해 사용합니다.".ToWarningString());
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, "Use this feature only to check the proper operation of the skill after development.".ToWarningString());
                    }
                    ShowNonCharacterSkills(_elixirSkillDatas);
                    GUILayout.EndVertical();
                    break;
                case 5:
                    GUILayout.BeginVertical("Box");
                    TSGUIEx.Button(Data, "Learn All", LearnEssencekills, false);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, "이 기능은 오직 개발 후 기술의 정상 작동을 검사하기 위해 사용합니다.".ToWarningString());
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, "Use this feature only to check the proper operation of the skill after development.".ToWarningString());
                    }
                    ShowNonCharacterSkills(_essenceSkillDatas);
                    GUILayout.EndVertical();
                    break;
                default:
                    break;
            }
            GUILayout.EndVertical();
        }
        private void ShowCharacterSkills()
        {
            GUILayout.BeginVertical("Box");
            {
                TSGUIEx.TitleLabel(Data, "Learn and buy skills", false, true);

                // Each of these three buttons rebuilds the character skill contents after changing
                // the skills.
                TSGUIEx.Button(Data, "Learn all character skills", LearnCharacterSkills, false);

                TSGUIEx.Button(Data, "Reset all character skills (return skill points)", UnlearnCharacterSkills, false);

                TSGUIEx.Button(Data, "Purchase active character skills", PurchaseActiveCharacterSkills, false);
            }
            GUILayout.EndVertical();

            GUILayout.BeginVertical("Box");
            {
                TSGUIEx.TitleLabel(Data, "Auto-assign skills", false, true);

                GUILayout.BeginHorizontal();
                {
                    // The labels are positions 1 to 5 of _categoryTabs, so they assume the
                    // SkillCategories values Basic, Core, Assistant, Power and Ultimate sit at
                    // those positions.
                    TSGUIEx.Button(Data, _categoryTabs[1], () => AutoAssignActiveSkills(SkillCategories.Basic), false);
                    TSGUIEx.Button(Data, _categoryTabs[2], () => AutoAssignActiveSkills(SkillCategories.Core), false);
                    TSGUIEx.Button(Data, _categoryTabs[3], () => AutoAssignActiveSkills(SkillCategories.Assistant), false);
                    TSGUIEx.Button(Data, _categoryTabs[4], () => AutoAssignActiveSkills(SkillCategories.Power), false);
                    TSGUIEx.Button(Data, _categoryTabs[5], () => AutoAssignActiveSkills(SkillCategories.Ultimate), false);
                }
                GUILayout.EndHorizontal();

            }
            GUILayout.EndVertical();

            TSGUIEx.TitleLabel(Data, StringGetter.GetString(CharacterInfo.Name) + "`s skill list", false, true);
            _categoryTabIndex = TSGUIEx.SelectionGrid(Data, _categoryTabIndex, _categoryTabs, 4, true, true);

            // index counts only the skills shown and gives each sprite its vertical slot, so
            // filtering leaves no gaps in the sprite column.
            int index = 0;
            for(int j = 0; j < _characterSkillDatas.Count; j++)
            {
                // Tab position 0 shows every skill. Otherwise the position must equal the
                // category's integer.
                if(_categoryTabIndex != 0 && _categoryTabIndex != _characterSkillDatas[j].Category.ToInt())
                {
                    continue;
                }
                GUILayout.BeginHorizontal("Box");
                {
                    ShowSkillSprite(_characterSkillDatas[j], index);
                    ShowSkillContents(_characterSkillDatas[j]);
                    ++index;
                }
                GUILayout.EndHorizontal();
            }
        }
        private void ShowNonCharacterSkills(List<SkillData> skillDatas)
        {
            for(int j = 0; j < skillDatas.Count; j++)
            {
                GUILayout.BeginHorizontal("Box");
                {
                    // Here the list position itself is the sprite slot, since nothing is filtered.
                    ShowSkillSprite(skillDatas[j], j);
                    ShowSkillContents(skillDatas[j]);
                }
                GUILayout.EndHorizontal();
            }
        }
        private void ShowSkillContents(SkillData skillData)
        {
            SkillNames skillName = skillData.Name;
            // Skills without cached content draw no texts or buttons, although their sprite box
            // has already been drawn.
            if(_skillContents.ContainsKey(skillName) == false)
            {
                return;
            }

            GUILayout.BeginVertical();
            {
                TSGUIEx.TitleLabel(Data, _skillContents[skillName].GetTitle(true), false, true);
                TSGUIEx.ContentLabel(Data, _skillContents[skillName].Description);

                GUILayout.Space(5);
                TSGUIEx.ContentLabel(Data, _skillContents[skillName].AdditionalDescription);

                // Looked up again every frame, so the buttons follow the current skill state.
                _skillInfo = CharacterInfo.Skill.Find(skillName);

                if(_skillInfo == null)
                {
                    GUILayout.BeginHorizontal();
                    {
                        // Learn also adds an awarded level-up skill point; Purchase does not. Both
                        // set the cached level to 1 and the description to level 1.
                        TSGUIEx.Button(Data, "Learn", () =>
                        {
                            CharacterInfo.Skill.Learn(skillData);
                            CharacterInfo.Skill.AddAwardedPoint(UISkillPointTypes.LevelUp);
                            _skillContents[skillData.Name].Level = 1;
                            _skillContents[skillData.Name].Description = StringGetter.GetDescStringForGUI(skillData.Name, 1);
                        });
                        TSGUIEx.Button(Data, "Purchase", () =>
                        {
                            CharacterInfo.Skill.Purchase(skillData);
                            _skillContents[skillData.Name].Level = 1;
                            _skillContents[skillData.Name].Description = StringGetter.GetDescStringForGUI(skillData.Name, 1);
                        });
                    }
                    GUILayout.EndHorizontal();
                }
                else
                {
                    // Below MaxLevel the skill can be raised or reset. At or above it, only Reset
                    // is offered.
                    if(_skillInfo.Level < skillData.MaxLevel)
                    {
                        GUILayout.BeginHorizontal();
                        {
                            TSGUIEx.Button(Data, "Learn", () =>
                            {
                                CharacterInfo.Skill.Learn(skillData);
                                CharacterInfo.Skill.AddAwardedPoint(UISkillPointTypes.LevelUp);
                                // After the skill is raised, the cached level and description come
                                // from its total level.
                                int totalLevel = CharacterInfo.Skill.Find(skillData.Name).GetTotalLevel();
                                _skillContents[skillData.Name].Level = totalLevel;
                                _skillContents[skillData.Name].Description = StringGetter.GetDescStringForGUI(skillData.Name, totalLevel);
                            });
                            TSGUIEx.Button(Data, "Purchase", () =>
                            {
                                CharacterInfo.Skill.Purchase(skillData);
                                int totalLevel = CharacterInfo.Skill.Find(skillData.Name).GetTotalLevel();
                                _skillContents[skillData.Name].Level = totalLevel;
                                _skillContents[skillData.Name].Description = StringGetter.GetDescStringForGUI(skillData.Name, totalLevel);
                            });
                            TSGUIEx.Button(Data, "Reset", () =>
                            {
                                CharacterInfo.Skill.Unlearn(skillData);
                                // Reset stores level 0 with the level 1 description, the same as
                                // an unlearned skill in SetupSkillContent.
                                _skillContents[skillData.Name].Level = 0;
                                _skillContents[skillData.Name].Description = StringGetter.GetDescStringForGUI(skillData.Name, 1);
                            });
                        }
                        GUILayout.EndHorizontal();
                    }
                    else
                    {
                        TSGUIEx.Button(Data, "Reset", () =>
                        {
                            CharacterInfo.Skill.Unlearn(skillData);
                            _skillContents[skillData.Name].Level = 0;
                            _skillContents[skillData.Name].Description = StringGetter.GetDescStringForGUI(skillData.Name, 1);
                        });
                    }
                }
            }
            GUILayout.EndVertical();
        }

        /// <summary>
        /// Draws the sprite at an absolute position in the scroll view; the vertical box only
        /// reserves SKILL_SPRITE_SIZE of space. It always returns true.
        /// </summary>
        private bool ShowSkillSprite(SkillData skillData, int index)
        {
            GUILayout.BeginVertical("Box", GUILayout.Width(SKILL_SPRITE_SIZE), GUILayout.Height(SKILL_SPRITE_SIZE));
            string spriteName = GetSkillSpriteName(skillData);
            float startPositionY = GetStartPositionY(skillData);
            float spriteSizeMultiplier = GetSkillSpriteSizeMultiplier(skillData);

            Sprite itemSprite = ResourcesManager.LoadSprite(spriteName);
            if(itemSprite != null)
            {
                Rect spriteRect = itemSprite.textureRect;

                Vector2 textureSize = new Vector2(itemSprite.texture.width, itemSprite.texture.height);

                Rect uvs = new Rect(spriteRect.x / textureSize.x, spriteRect.y / textureSize.y, spriteRect.width / textureSize.x, spriteRect.height / textureSize.y);

                // Centres narrow sprites after an 8-unit margin. A sprite 64 wide gives 8 + (160 -
                // 64) * 0.5 = 56; sprites wider than 160 start at 8.
                float rectX = 8f + Mathf.Max(0, (SKILL_SPRITE_SIZE - spriteRect.width) * 0.5f);
                // Each slot is 180 high: size 160 plus padding 20. Character skill slot 2
                // therefore starts at 180 * 2 + 530 = 890.
                float rectY = (SKILL_SPRITE_SIZE + SKILL_SPRITE_PADDING_Y) * index + startPositionY;

                // The multiplier scales the drawn size but not the centring, which uses the
                // unscaled width.
                GUI.DrawTextureWithTexCoords(new Rect(rectX, rectY, spriteRect.width * spriteSizeMultiplier, spriteRect.height * spriteSizeMultiplier), itemSprite.texture, uvs);
            }

            GUILayout.Space(SKILL_SPRITE_SIZE);
            GUILayout.EndVertical();
            return true;
        }
        /// <summary>
        /// The sprite source is checked in the order relic, synergy, essence, then the skill's own
        /// name.
        /// </summary>
        private string GetSkillSpriteName(SkillData skillData)
        {
            if(skillData.RelicName != RelicNames.None)
            {
                return TSSpriteEx.GetSpriteName(skillData.RelicName);
            }
            if(skillData.SynergyName != RelicSynergyNames.None)
            {
                return TSSpriteEx.GetSpriteName(skillData.SynergyName);
            }
            if(skillData.EssenceName != EssenceNames.None)
            {
                return TSSpriteEx.GetSpriteName(skillData.EssenceName);
            }
            return TSSpriteEx.GetSpriteName(skillData.Name);
        }
        /// <summary>
        /// Checked in the order relic, synergy, item. Any other skill, including an essence skill
        /// with none of these set, uses the character values.
        /// </summary>
        private float GetStartPositionY(SkillData skillData)
        {
            if(skillData.RelicName != RelicNames.None)
            {
                return RELIC_SKILL_SPRITE_START_POSITION_Y;
            }
            if(skillData.SynergyName != RelicSynergyNames.None)
            {
                return SYNERGY_SKILL_SPRITE_START_POSITION_Y;
            }
            if(skillData.ItemName != ItemNames.None)
            {
                return LEGENDARY_SKILL_SPRITE_START_POSITION_Y;
            }
            return CHARACTER_SKILL_SPRITE_START_POSITION_Y;
        }
        private float GetSkillSpriteSizeMultiplier(SkillData skillData)
        {
            if(skillData.RelicName != RelicNames.None)
            {
                return RELIC_SKILL_SPRITE_SIZE_MULTIPLIER;
            }
            if(skillData.SynergyName != RelicSynergyNames.None)
            {
                return SYNERGY_SKILL_SPRITE_SIZE_MULTIPLIER;
            }
            if(skillData.ItemName != ItemNames.None)
            {
                return LEGENDARY_SKILL_SPRITE_SIZE_MULTIPLIER;
            }
            return CHARACTER_SKILL_SPRITE_SIZE_MULTIPLIER;
        }
        #endregion

        #region 스킬 버튼 기능
        /// <summary>
        /// Y of the first sprite in each list. Because sprites use absolute coordinates, these must
        /// match the height of the controls drawn above the list on that tab.
        /// </summary>
        private const float CHARACTER_SKILL_SPRITE_START_POSITION_Y = 530f;
        private const float RELIC_SKILL_SPRITE_START_POSITION_Y = 275f;
        private const float SYNERGY_SKILL_SPRITE_START_POSITION_Y = 295f;
        private const float LEGENDARY_SKILL_SPRITE_START_POSITION_Y = 270f;
        private const float SKILL_SPRITE_PADDING_Y = 20f;
        /// <summary>
        /// Width and height of one sprite slot, also used for centring in ShowSkillSprite.
        /// </summary>
        private const float SKILL_SPRITE_SIZE = 160f;
        private const float CHARACTER_SKILL_SPRITE_SIZE_MULTIPLIER = 1.5f;
        private const float RELIC_SKILL_SPRITE_SIZE_MULTIPLIER = 1.5f;
        private const float SYNERGY_SKILL_SPRITE_SIZE_MULTIPLIER = 2.0f;
        private const float LEGENDARY_SKILL_SPRITE_SIZE_MULTIPLIER = 1.5f;
        /// <summary>
        /// Skills the character already has are skipped, so only missing ones are learned. The
        /// cached contents are refreshed afterwards.
        /// </summary>
        private void LearnCharacterSkills()
        {
            for(int i = 0; i < _characterSkillDatas.Count; i++)
            {
                if(CharacterInfo.Skill.Contains(_characterSkillDatas[i].Name) == false)
                {
                    CharacterInfo.Skill.Learn(_characterSkillDatas[i]);
                }
            }

            SetupSkillContent(_characterSkillDatas);
        }
        private void UnlearnCharacterSkills()
        {
            // Resets every skill of the current character through the skill store, then refreshes
            // the cached levels.
            CharacterInfo.Skill.ResetAllSkill(CharacterInfo.Name);

            SetupSkillContent(_characterSkillDatas);
        }
        private void PurchaseActiveCharacterSkills()
        {
            for(int i = 0; i < _characterSkillDatas.Count; i++)
            {
                // Only active skills the character does not have yet are learned.
                if(CharacterInfo.Skill.Contains(_characterSkillDatas[i].Name) == false
                    && _characterSkillDatas[i].Use == SkillUseTypes.Active)
                {
                    CharacterInfo.Skill.Learn(_characterSkillDatas[i]);
                }
            }

            SetupSkillContent(_characterSkillDatas);
        }
        private void LearnRelicSkills()
        {
            for(int i = 0; i < _relicSkillDatas.Count; i++)
            {
                if(CharacterInfo.Skill.Contains(_relicSkillDatas[i].Name) == false)
                {
                    CharacterInfo.Skill.Learn(_relicSkillDatas[i]);
                }
            }

            SetupSkillContent(_relicSkillDatas);
        }
        private void LearnSynergySkills()
        {
            for(int i = 0; i < _synergySkillDatas.Count; i++)
            {
                if(CharacterInfo.Skill.Contains(_synergySkillDatas[i].Name) == false)
                {
                    CharacterInfo.Skill.Learn(_synergySkillDatas[i]);
                }
            }

            SetupSkillContent(_synergySkillDatas);
        }
        private void LearnLegendarySkills()
        {
            for(int i = 0; i < _legendarySkillDatas.Count; i++)
            {
                // Also skips legendary skills that list the current character.
                if(CharacterInfo.Skill.Contains(_legendarySkillDatas[i].Name) == false
                    && _legendarySkillDatas[i].ContainsCharacter(CharacterInfo.Name) == false)
                {
                    CharacterInfo.Skill.Learn(_legendarySkillDatas[i]);
                }
            }

            SetupSkillContent(_legendarySkillDatas);
        }
        private void LearnElixirSkills()
        {
            for(int i = 0; i < _elixirSkillDatas.Count; i++)
            {
                if(CharacterInfo.Skill.Contains(_elixirSkillDatas[i].Name) == false)
                {
                    CharacterInfo.Skill.Learn(_elixirSkillDatas[i]);
                }
            }

            SetupSkillContent(_elixirSkillDatas);
        }
        private void LearnEssencekills()
        {
            for(int i = 0; i < _essenceSkillDatas.Count; i++)
            {
                if(CharacterInfo.Skill.Contains(_essenceSkillDatas[i].Name) == false)
                {
                    CharacterInfo.Skill.Learn(_essenceSkillDatas[i]);
                }
            }

            SetupSkillContent(_essenceSkillDatas);
        }
        private void AutoAssignActiveSkills(SkillCategories category)
        {
            // All assignments are cleared first, so afterwards only the chosen category's active
            // skills stay assigned.
            CharacterInfo.Skill.UnassignAll();
            for(int i = 0; i < _characterSkillDatas.Count; i++)
            {
                if(_characterSkillDatas[i].Category == category && _characterSkillDatas[i].Use == SkillUseTypes.Active)
                {
                    CharacterInfo.Skill.Assign(_characterSkillDatas[i]);
                }
            }
        }
        #endregion
        #endregion
    }
}
