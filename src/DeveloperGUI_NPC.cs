/*
 * Builds the NPC section with two tabs. The NPC tab draws each NPC's portrait next to its name and
 * class and a Lock or Unlock button that changes the profile's unlock state for that NPC. The
 * Quest tab lists every quest with a button that completes it, or resets it once completed. Setup
 * caches names, classes and quest texts in arrays that line up with _npcNames and _questNames, and
 * uses the enum name when a text is missing. Portraits are drawn with GUI.DrawTextureWithTexCoords
 * at positions computed by hand, and layout space is reserved to match.
 */
using DG.Tweening;
using ObmeRix.Data;
using ObmeRix.Resource;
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
        /// <summary>
        /// Only InitializeUnlock sets this, and ShowNPC calls it while the flag is false.
        /// InitializeNPC and InitializeQuest do not set it on their own.
        /// </summary>
        private bool _isInitializedNPC;
        private string[] _unlockTabString;
        private int _unlockTabIndex;

        private NPCNames[] _npcNames;
        /// <summary>
        /// Lines up with _npcNames: position i of these arrays describes NPC i.
        /// </summary>
        private string[] _npcTitles;
        private string[] _npcClasses;
        private string _unlockDescriptionString;

        private QuestNames[] _questNames;
        /// <summary>
        /// Lines up with _questNames.
        /// </summary>
        private string[] _questTitles;
        private string[] _questDescs;

        private void InitializeUnlock()
        {
            _unlockTabString = new string[] { "NPC", "Quest" };

            // Reads the NPC and quest texts again; Initialize has already read them once.
            InitializeNPC();
            InitializeQuest();

            _isInitializedNPC = true;
        }

        private void InitializeNPC()
        {
            _npcNames = TSEnumEx.GetValues<NPCNames>(true);
            _npcTitles = new string[_npcNames.Length];
            _npcClasses = new string[_npcNames.Length];

            for(int i = 0; i < _npcNames.Length; i++)
            {
                _npcTitles[i] = StringGetter.GetString(_npcNames[i]);
                // A missing NPC name is replaced by the enum name in the error style.
                if(string.IsNullOrEmpty(_npcTitles[i]))
                {
                    _npcTitles[i] = _npcNames[i].ToString().ToErrorString();
                }
                _npcClasses[i] = StringGetter.GetClassString(_npcNames[i]);
            }
            _unlockDescriptionString = JsonDataManager.FindStringClone("Developer_NPC_Select");
        }
        private void InitializeQuest()
        {
            _questNames = TSEnumEx.GetValues<QuestNames>(true);
            _questTitles = new string[_questNames.Length];
            _questDescs = new string[_questNames.Length];

            for(int i = 0; i < _questNames.Length; i++)
            {
                _questTitles[i] = StringGetter.GetString(_questNames[i]);
                _questDescs[i] = StringGetter.GetDescString(_questNames[i]);

                if(string.IsNullOrEmpty(_questTitles[i]))
                {
                    _questTitles[i] = _questNames[i].ToString();
                }
                if(string.IsNullOrEmpty(_questDescs[i]))
                {
                    // Fixed English text is used when a description is missing.
                    _questDescs[i] = "Failed to load quest description";
                }
            }
        }
        #endregion

        #region Unlock NPC
        private void ShowNPC()
        {
            if(_isInitializedNPC == false)
            {
                InitializeUnlock();
            }

            ShowUnlockNPC();
        }
        private void ShowUnlockNPC()
        {
            // Position 0 is the NPC tab and position 1 the Quest tab.
            _unlockTabIndex = TSGUIEx.SelectionGrid(Data, _unlockTabIndex, _unlockTabString, 2, true, true);

            if(_unlockTabIndex == 0)
            {
                TSGUIEx.TitleLabel(Data, _unlockDescriptionString, false, true);

                GUILayout.BeginVertical("Box");
                {
                    DrawNPCSprite(_npcNames);
                }
                GUILayout.EndVertical();
            }
            else
            {
                for(int i = 0; i < _questNames.Length; i++)
                {
                    DrawUnlockQuestButton(i);
                }
            }
        }

        #region NPC Sprite
        /// <summary>
        /// Y of the first portrait in the window's drawing space. Each later portrait moves down by
        /// the previous box size plus NPC_SPRITE_PADDING_Y.
        /// </summary>
        private const float NPC_SPRITE_START_POSITION_Y = 32f;
        private const float NPC_SPRITE_POSITION_X = 0f;
        private const float NPC_SPRITE_PADDING_Y = 9.6f;
        /// <summary>
        /// Box sizes that GetRectSize picks from the portrait's pixel height.
        /// </summary>
        private const float NPC_SPRITE_SIZE_1 = 128f;
        private const float NPC_SPRITE_SIZE_2 = 192f;
        private const float NPC_SPRITE_SIZE_3 = 256f;
        /// <summary>
        /// Positions are tracked by hand because DrawTextureWithTexCoords takes an absolute rect,
        /// while the layout box only reserves space. For example, a first portrait 200 pixels tall
        /// gets a 192 box at y 32, and the next one is drawn at 32 + 192 + 9.6 = 233.6.
        /// </summary>
        private void DrawNPCSprite(NPCNames[] npcNames)
        {
            int j = 0;
            float prevRectSize = NPC_SPRITE_SIZE_1;
            float rectSize = NPC_SPRITE_SIZE_1;
            float spriteNextY = NPC_SPRITE_START_POSITION_Y;
            for(int i = 0; i < npcNames.Length; i++)
            {
                // NPCs without a portrait are skipped and get no row.
                Sprite npcSprite = ResourcesManager.LoadSprite(TSSpriteEx.GetPortraitSpriteName(npcNames[i]));
                if(npcSprite != null)
                {
                    GUILayout.BeginHorizontal();
                    {
                        Rect spriteRect = npcSprite.textureRect;
                        Vector2 textureSize = new Vector2(npcSprite.texture.width, npcSprite.texture.height);
                        // The UVs are the sprite's rect divided by the texture size, so only the
                        // sprite's part of the texture is drawn.
                        Rect uvs = new Rect(spriteRect.x / textureSize.x, spriteRect.y / textureSize.y, spriteRect.width / textureSize.x, spriteRect.height / textureSize.y);
                        rectSize = GetRectSize(spriteRect.height);
                        // The offset is added for every drawn portrait after position 0 of the
                        // array. It uses the box size of the last drawn portrait, which is 128
                        // before any has been drawn.
                        if(i > 0)
                        {
                            spriteNextY += prevRectSize + NPC_SPRITE_PADDING_Y;
                        }
                        GUILayout.BeginVertical("Box", GUILayout.Width(rectSize), GUILayout.Height(rectSize));
                        {
                            GUI.DrawTextureWithTexCoords(new Rect(NPC_SPRITE_POSITION_X, spriteNextY, spriteRect.width, spriteRect.height), npcSprite.texture, uvs);
                            // Reserves the box height, so layout placed below does not overlap the
                            // portrait.
                            GUILayout.Space(rectSize);
                        }
                        GUILayout.EndVertical();

                        DrawNpcUnlockButton(i);

                        ++j;
                        prevRectSize = GetRectSize(spriteRect.height);
                    }
                    GUILayout.EndHorizontal();
                }
            }
        }
        /// <summary>
        /// A height of 256 or more gives 256, a height from 192 up to 256 gives 192, and anything
        /// smaller gives 128.
        /// </summary>
        private float GetRectSize(float size)
        {
            if(size >= NPC_SPRITE_SIZE_3)
            {
                return NPC_SPRITE_SIZE_3;
            }
            else if(size >= NPC_SPRITE_SIZE_2)
            {
                return NPC_SPRITE_SIZE_2;
            }
            return NPC_SPRITE_SIZE_1;
        }
        #endregion

        private void DrawNpcUnlockButton(int index)
        {
            GUILayout.BeginVertical();
            {
                // The title is the name and the class, joined by a colon.
                TSGUIEx.TitleLabel(Data, (_npcTitles[index] + ":" + _npcClasses[index]), false);

                // The button flips the profile's unlock state for this NPC, using the enum name as
                // a string key.
                if(IsUnlocked(_npcNames[index]))
                {
                    TSGUIEx.Button(Data, "Lock", () =>
                    {
                        Lock(_npcNames[index]);
                    }, false);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, "NPC가 해금되었습니다.");
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, "The NPC has been disarmed.");
                    }
                }
                else
                {
                    TSGUIEx.Button(Data, "Unlock", () =>
                    {
                        Unlock(_npcNames[index]);
                    }, false);
                    if(Language == LanguageNames.Korean)
                    {
                        TSGUIEx.ContentLabel(Data, "NPC를 해금할 수 있습니다.");
                    }
                    else
                    {
                        TSGUIEx.ContentLabel(Data, "You can unlock NPCs.");
                    }
                }
            }
            GUILayout.EndVertical();
        }
        private void DrawUnlockQuestButton(int index)
        {
            GUILayout.BeginVertical("Box");
            {
                // Completed quests show a title in the selected style and a Reset button that
                // unregisters the quest. Other quests show a title in the disabled style and a
                // Complete button.
                if(ProfileInfo.Quest.IsCompleted(_questNames[index]))
                {
                    TSGUIEx.TitleLabel(Data, _questTitles[index].ToSelectString(), false);
                    TSGUIEx.ContentLabel(Data, _questDescs[index], false, true);
                    TSGUIEx.Button(Data, "Reset", () =>
                    {
                        ProfileInfo.Quest.Unregister(_questNames[index]);
                    });
                }
                else
                {
                    TSGUIEx.TitleLabel(Data, _questTitles[index].ToDisableString(), false);
                    TSGUIEx.ContentLabel(Data, _questDescs[index], false, true);
                    TSGUIEx.Button(Data, "Complete", () =>
                    {
                        ProfileInfo.Quest.Complete(_questNames[index]);
                    });
                }
            }
            GUILayout.EndVertical();
        }
        private bool IsUnlocked(NPCNames npcName)
        {
            return ProfileInfo.NPC.IsUnlocked(npcName.ToString());
        }
        private void Lock(NPCNames npcName)
        {
            ProfileInfo.NPC.Lock(npcName.ToString());
        }
        private void Unlock(NPCNames npcName)
        {
            ProfileInfo.NPC.Unlock(npcName.ToString());
        }
        #endregion
    }
}
