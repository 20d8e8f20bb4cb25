using System;
using System.Collections.Generic;

using BeldeRen;

namespace ObmeRix.Data.Game
{
    /// <summary>
    /// One save slot: the characters and everything the player owns or has done. Enum fields are
    /// not serialized; their string twins are, and OnLoadGameData rebuilds the enums after a load.
    /// </summary>
    [Serializable]
    public class VProfile
    {
        #region Slot

        public int SlotIndex;

        #endregion

        #region Difficulty

        [NonSerialized]
        public DifficultyLevels Difficulty;
        [NonSerialized]
        public DifficultyLevels MaxDifficulty;
        public string DifficultyString;
        public string MaxDifficultyString;

        #endregion

        #region Characters

        /// <summary>
        /// -1 while no character is selected.
        /// </summary>
        public int SelectedCharacterIndex = -1;
        public List<VCharacter> Characters = new List<VCharacter>();

        /// <summary>
        /// The last SID given to an item of this profile; 0 is never given.
        /// </summary>
        public int LastItemSID;

        #endregion

        #region Owned

        public VCurrency Currency;
        public VInventory Inventory;
        public VStorage Storage;
        public VCharacterPotion Potion;
        public VCharacterRune Rune;

        #endregion

        #region Progress

        public VCharacterStage Stage;
        public VCharacterQuest Quest;
        public VDialogue Dialogue;
        public VNPC NPC;
        public VTutorial Tutorial;
        public VStatistics Statistics;

        #endregion

        #region Create / Load

        /// <summary>
        /// A new game: no character yet, the route starting at the prologue, the first difficulty.
        /// </summary>
        public static VProfile CreateDefault(int slotIndex)
        {
            Log.Info(LogTags.GameData, "[Profile] 새로운 프로필을 생성합니다. 슬롯: {0}", slotIndex);

            var profile = new VProfile();
            profile.SlotIndex = slotIndex;
            profile.SetDifficulty(DifficultyLevels.Adventure);
            profile.SetMaxDifficulty(DifficultyLevels.Adventure);
            profile.CreateEmptyData();

            profile.Statistics.RegisterGameStartTime();

            return profile;
        }

        /// <summary>
        /// Runs after the save is read: missing parts get their defaults first, then every part
        /// rebuilds its enums from the saved strings.
        /// </summary>
        public void OnLoadGameData()
        {
            CreateEmptyData();

            TSEnumEx.ConvertTo(ref Difficulty, DifficultyString);
            TSEnumEx.ConvertTo(ref MaxDifficulty, MaxDifficultyString);

            for (int i = 0; i < Characters.Count; i++)
            {
                Characters[i].OnLoadGameData();
            }

            Currency.OnLoadGameData();
            Inventory.OnLoadGameData();
            Storage.OnLoadGameData();
            Potion.OnLoadGameData();
            Stage.OnLoadGameData();
            Dialogue.OnLoadGameData();
            Statistics.OnLoadGameData();

            // A saved index outside the list means no selection.
            if (SelectedCharacterIndex >= Characters.Count)
            {
                SelectedCharacterIndex = -1;
            }
        }

        /// <summary>
        /// Only null parts are replaced, so a save written before a part existed still loads.
        /// </summary>
        private void CreateEmptyData()
        {
            if (Characters == null)
            {
                Characters = new List<VCharacter>();
            }

            if (Currency == null)
            {
                Currency = new VCurrency();
            }

            if (Inventory == null)
            {
                Inventory = VInventory.CreateDefault();
            }

            if (Storage == null)
            {
                Storage = new VStorage();
            }

            if (Potion == null)
            {
                Potion = VCharacterPotion.CreateDefault();
            }

            if (Rune == null)
            {
                Rune = new VCharacterRune();
            }

            if (Stage == null)
            {
                Stage = VCharacterStage.CreateDefault();
            }

            if (Quest == null)
            {
                Quest = new VCharacterQuest();
            }

            if (Dialogue == null)
            {
                Dialogue = new VDialogue();
            }

            if (NPC == null)
            {
                NPC = new VNPC();
            }

            if (Tutorial == null)
            {
                Tutorial = new VTutorial();
            }

            if (Statistics == null)
            {
                Statistics = new VStatistics();
            }
        }
        #endregion

        #region Character

        public VCharacter GetSelectedCharacter()
        {
            return FindCharacter(SelectedCharacterIndex);
        }

        public VCharacter FindCharacter(int index)
        {
            if (index < 0 || index >= Characters.Count)
            {
                return null;
            }

            return Characters[index];
        }

        /// <summary>
        /// None stands for "the current character", so it returns the selected one.
        /// </summary>
        public VCharacter FindCharacter(CharacterNames characterName)
        {
            if (characterName == CharacterNames.None)
            {
                return GetSelectedCharacter();
            }

            return Characters.Find(x => x.Name == characterName);
        }

        public bool ContainsCharacter(CharacterNames characterName)
        {
            return characterName != CharacterNames.None && Characters.Exists(x => x.Name == characterName);
        }

        public CharacterClasses GetCurrentCharacterClass()
        {
            VCharacter character = GetSelectedCharacter();
            if (character == null)
            {
                return CharacterClasses.None;
            }

            return character.Class;
        }

        /// <summary>
        /// False when the index names no character; the selection then stays as it was.
        /// </summary>
        public bool SelectCharacter(int index)
        {
            if (index < 0 || index >= Characters.Count)
            {
                return false;
            }

            SelectedCharacterIndex = index;
            Log.Info(LogTags.GameData, "[Profile] 캐릭터를 선택합니다. {0}({1})", Characters[index].Name.ToLogString(), index);

            GlobalEvent<int>.Send(GlobalEventType.PLAYER_CHARACTER_SELECTED, index);
            return true;
        }

        /// <summary>
        /// False when the profile has no such character.
        /// </summary>
        public bool SelectCharacter(CharacterNames characterName)
        {
            if (characterName == CharacterNames.None)
            {
                return false;
            }

            return SelectCharacter(Characters.FindIndex(x => x.Name == characterName));
        }

        /// <summary>
        /// Selects the character, creating it first when the profile does not have it yet. A new
        /// character is selected before its default equipment is made, because the items are
        /// equipped on the selected character.
        /// </summary>
        public void AddAndSelectCharacter(CharacterNames characterName)
        {
            if (characterName == CharacterNames.None)
            {
                return;
            }

            if (SelectCharacter(characterName))
            {
                return;
            }

            VCharacter character = VCharacter.CreateData(characterName);
            Characters.Add(character);
            int index = Characters.Count - 1;
            Log.Info(LogTags.GameData, "[Profile] 캐릭터를 추가합니다. {0}({1})", characterName.ToLogString(), index);
            GlobalEvent<int>.Send(GlobalEventType.PLAYER_CHARACTER_ADDED, index);

            SelectCharacter(index);

            Inventory.SetupDefaultItems(characterName);
        }
        #endregion

        #region Equipment

        public bool CheckEquipedMeleeWeapon()
        {
            ItemData itemData = FindEquipedWeaponData();
            return itemData != null && itemData.Category.IsMeleeWeapon();
        }

        public bool CheckEquipedRangedWeapon()
        {
            ItemData itemData = FindEquipedWeaponData();
            return itemData != null && itemData.Category.IsRangeWeapon();
        }

        /// <summary>
        /// Data of the selected character's weapon; null without a character or a weapon.
        /// </summary>
        private ItemData FindEquipedWeaponData()
        {
            VCharacter character = GetSelectedCharacter();
            if (character == null)
            {
                return null;
            }

            VItem weapon = Inventory.FindEquiped(character.Name, EquipmentSlotTypes.Weapons);
            if (weapon == null)
            {
                return null;
            }

            ItemData itemData = JsonDataManager.FindItemDataClone(weapon.Name);
            if (!DataValidator.IsValid(itemData))
            {
                return null;
            }

            return itemData;
        }

        public int GenerateItemSID()
        {
            LastItemSID++;
            return LastItemSID;
        }
        #endregion

        #region Difficulty

        /// <summary>
        /// Only a difficulty that is unlocked (at most MaxDifficulty) can be chosen.
        /// </summary>
        public bool TrySetDifficulty(DifficultyLevels difficulty)
        {
            if (difficulty == DifficultyLevels.None || difficulty > MaxDifficulty)
            {
                Log.Info(LogTags.GameData, "[Profile] 해금되지 않은 난이도({0})는 선택할 수 없습니다. 최대 난이도: {1}", difficulty, MaxDifficulty);
                return false;
            }

            SetDifficulty(difficulty);
            return true;
        }

        /// <summary>
        /// Raises the highest difficulty that can be chosen; a lower one changes nothing.
        /// </summary>
        public void UnlockMaxDifficulty(DifficultyLevels difficulty)
        {
            if (difficulty > MaxDifficulty)
            {
                SetMaxDifficulty(difficulty);
            }
        }

        /// <summary>
        /// Unlocks the difficulty after the highest one, but only when the run was played on that
        /// highest difficulty and a harder one exists. True when a difficulty was unlocked.
        /// </summary>
        public bool TryUnlockMaxDifficulty()
        {
            if (Difficulty != MaxDifficulty || MaxDifficulty >= DifficultyLevels.HorriblePain)
            {
                return false;
            }

            SetMaxDifficulty(MaxDifficulty + 1);
            return true;
        }

        private void SetDifficulty(DifficultyLevels difficulty)
        {
            Difficulty = difficulty;
            DifficultyString = difficulty.ToString();
            Log.Info(LogTags.GameData, "[Profile] 난이도를 설정합니다. {0}", difficulty);
        }

        private void SetMaxDifficulty(DifficultyLevels difficulty)
        {
            MaxDifficulty = difficulty;
            MaxDifficultyString = difficulty.ToString();
            Log.Info(LogTags.GameData, "[Profile] 최대 난이도를 설정합니다. {0}", difficulty);
        }

        /// <summary>
        /// Treasure classes added by the chosen difficulty: none on Adventure and one more for each
        /// step above it.
        /// </summary>
        public int GetAdditionalTreasureClassCurrentDifficulty()
        {
            if (Difficulty <= DifficultyLevels.Adventure)
            {
                return 0;
            }

            return Difficulty - DifficultyLevels.Adventure;
        }

        /// <summary>
        /// Level of the items found now: the current area's treasure class plus the difficulty's.
        /// </summary>
        public int GetItemLevelByCurrentDifficulty()
        {
            int treasureClass = 0;
            AreaAsset areaAsset = ScriptableDataManager.FindArea(Stage.CurrentAreaName);
            if (areaAsset != null)
            {
                treasureClass = areaAsset.Data.TreasureClass;
            }

            return treasureClass + GetAdditionalTreasureClassCurrentDifficulty();
        }

        /// <summary>
        /// Level of the items shops offer: the highest treasure class the profile has reached,
        /// difficulty included.
        /// </summary>
        public int GetItemLevelByMaxDifficulty()
        {
            return Stage.MaxReachedTreasureClass;
        }
        #endregion

        #region In-game data

        /// <summary>
        /// Ends the run: the characters, the run statistics and the items lost on death go back
        /// to their start state, and the route is built anew from the resurrection map.
        /// </summary>
        public void ClearIngameData()
        {
            Log.Info(LogTags.GameData, "[Profile] 프로필의 인게임 데이터를 초기화합니다. 슬롯: {0}", SlotIndex);

            for (int i = 0; i < Characters.Count; i++)
            {
                Characters[i].ClearIngameData();
            }

            Statistics.ClearIngameData();
            Inventory.ClearItemByDead();
            Stage.Initialize(false);
        }
        #endregion
    }
}
