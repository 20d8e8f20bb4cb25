/*
 * Holds the selected player character's saved state: level, experience and one part object each
 * for recipes, food, elixirs, essences, soul gems, item candidates, relics, skills and stats.
 * CreateData builds a fresh character with default parts. OnLoadGameData restores the enum fields
 * from their saved strings, fills in any missing part, then lets each part finish its own load.
 * Experience and level changes go through AddExperience, LevelUp and LevelDown, which notify the
 * active player and send global events, and ClearIngameData resets the level and the per-run state
 * of every part.
 */
using System;

using ObmeRix.Data;
using ObmeRix.UserInterface;
using BeldeRen;

using UnityEngine;

namespace ObmeRix.Data
{
    /// <summary>
    /// 현재 선택한 플레이어 캐릭터 정보
    /// : 보유 아이템 정보
    /// : 캐릭터 레벨, 경험치
    /// </summary>
	[Serializable]
    public class VCharacter
    {
        /// <summary>
        /// Name and Class are not serialized, so NameString and ClassString carry them in the save.
        /// </summary>
        [NonSerialized]
        public CharacterNames Name;
        [NonSerialized]
        public CharacterClasses Class;
        public string NameString;
        public string ClassString;

        public int        Level;          //현재 레벨
        public int        Experience;     //현재 경험치

        public VCharacterRecipe      Recipe;            //제작
        public VCharacterFood        Food;              //음식
        public VCharacterElixir      Elixir;            //정수
        public VCharacterEssence     Essence;           //정수
        public VCharacterSoulGem     SoulGem;           //영혼 보석
        public VItemCandidates       ItemCandidates;    //플레이어 캐릭터 후보 아이템 
        public VCharacterRelic       Relic;             //플레이어 캐릭터 유물 
        public VCharacterSkill       Skill;             //스킬

        public VCharacterStat        Stat;              //스텟

        public float FirstAchievedItemLevel;    //최초 도달한 아이템 레벨


        //  초기 설정 - - -

        public void ResetLevel()
        {
            // Called by ClearIngameData; it leaves the parts untouched and sends no event, unlike
            // LevelUp and LevelDown.
            Level = 1;
            Experience = 0;

            Log.Info(LogTags.GameData, "[Character] {0}, 플레이어 캐릭터의 레벨과 경험치를 초기화합니다.", Name.ToLogString());
        }

        //  경험치와 레벨 - - -

        public void AddExperience(int experience)
        {
            // Without an active player no rate can be read, so the experience is dropped.
            if (Singleton<CharacterManager>.Instance.Player == null)
            {
                return;
            }

            int nextExp = JsonDataManager.FindPlayerNextExp(Level);
            float increased = Singleton<CharacterManager>.Instance.Player.Stat.FindValue(StatNames.IncreasedExperienceGainRate);

            Log.Info(LogTags.GameData, "[Character] {0}, 받는 경험치 획득량을 결정합니다. EXP: {1}, 추가 획득량 {2}", Name.ToLogString(), experience, increased);

            // The raw amount is scaled by the rate and rounded, so 100 experience at a rate of 1.5
            // adds 150.
            Experience += Mathf.RoundToInt(experience * increased);
            // Only one level is gained per call, and the surplus carries over even when it exceeds
            // the next threshold. With 80 stored, 150 added and 200 needed, Experience becomes 30
            // and LevelUp(1) runs.
            if (Experience >= nextExp)
            {
                int extraExp = Experience - nextExp;
                Experience = extraExp;

                LevelUp(1);
            }
            else
            {
                // The experience event is sent only when no level is gained; a level-up sends the
                // level event instead.
                GlobalEvent.Send(GlobalEventType.GAME_DATA_CHARACTER_ADD_EXPERIENCE);
            }
        }

        public void LevelUp(int addLevel = 1)
        {
            // Level 100 is the cap, and at the cap the method returns without sending an event.
            if (Level >= 100)
            {
                return;
            }

            for (int cnt = 0; cnt < addLevel; cnt++)
            {
                if (Level >= 100)
                {
                    break;
                }

                Level++;

                Log.Info(LogTags.GameData, "[Character] {0}, 플레이어 캐릭터의 레벨이 올랐습니다. {1}", Name.ToLogString(), Level.ToString());

                // Each level gained grants one skill point, and the null check lets a character
                // without a skill part still level up.
                Skill?.AddRemainingPoint(UISkillPointTypes.LevelUp, 1);
            }

            if (Singleton<CharacterManager>.Instance.Player != null)
            {
                Singleton<CharacterManager>.Instance.Player.OnLevelup();
            }

            GlobalEvent.Send(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED);
        }

        public void LevelDown()
        {
            // Level never drops below 1, but at level 1 the log, the player call and the event
            // still run.
            Level = Mathf.Max(Level - 1, 1);

            Log.Info(LogTags.GameData, "[Character] {0}, 플레이어 캐릭터의 레벨이 떨어졌습니다. {1}", Name.ToLogString(), Level.ToString());

            // There is no null check here, so an active player must exist when LevelDown is
            // called.
            Singleton<CharacterManager>.Instance.Player.OnLevelDown();

            GlobalEvent.Send(GlobalEventType.GAME_DATA_CHARACTER_LEVEL_CHANGED);
        }

        //  기타 - - -


        public void ClearIngameData()
        {
            // Every part must already exist, as after CreateData or OnLoadGameData, or the calls
            // below throw.
            ResetLevel();

            Skill.RemoveIngameData(Name);

            Stat.ResetCurrentVitalValue();
            Stat.ClearSynergyStat();

            Food.Clear();
            Elixir.Clear();
            Essence.Clear();
            SoulGem.UnregisterAll();

            Relic.RemoveIngameData();

            ItemCandidates.RemoveIngameData();

            EssenceHandler.ClearEssenceKill();

            Log.Info(LogTags.GameData, "[Character] " + Name.ToLogString() + ", 플레이어 캐릭터의 인게임 데이터를 초기화합니다.");
        }

        /// <summary>
        /// 불러오기가 끝난 후(변환 후) 로직을 수행해주세요.
        /// ex) 스킬 데이터 설정
        /// </summary>
        public void OnLoadGameData()
        {
            // The names come first, so a default skill part is built for this character.
            Name.ConvertTo(NameString);
            Class.ConvertTo(ClassString);

            // Runs before the load calls below, so every part exists when they use it. A save
            // missing a part gets a default for it.
            CreateEmptyData();

            Recipe.OnLoadGameData();
            Food.OnLoadGameData();
            Elixir.OnLoadGameData();
            Essence.OnLoadGameData();
            SoulGem.OnLoadGameData();
            ItemCandidates.OnLoadGameData();
            Relic.OnLoadGameData();
            Skill.OnLoadGameData();
            Stat.OnLoadGameData();
        }

        /// <summary>
        /// Fills in only the parts that are null and leaves loaded parts untouched. Stat is built
        /// with its constructor rather than a CreateDefault method.
        /// </summary>
        private void CreateEmptyData()
        {
            if (Recipe == null)
            {
                Recipe = VCharacterRecipe.CreateDefault();
            }

            if (Food == null)
            {
                Food = VCharacterFood.CreateDefault();
            }

            if (Elixir == null)
            {
                Elixir = VCharacterElixir.CreateDefault();
            }

            if (Essence == null)
            {
                Essence = VCharacterEssence.CreateDefault();
            }

            if (SoulGem == null)
            {
                SoulGem = VCharacterSoulGem.CreateDefault();
            }

            if (Relic == null)
            {
                Relic = VCharacterRelic.CreateDefault();
            }

            if (Skill == null)
            {
                Skill = VCharacterSkill.CreateDefault(Name);
            }

            if (Stat == null)
            {
                Stat = new VCharacterStat();
            }

            if (ItemCandidates == null)
            {
                ItemCandidates = VItemCandidates.CreateDefault();
            }
        }

        /// <summary>
        /// 생성자보다 초기화 메서드가 실행못하는 예외가 없으므로,
        /// 실행 메서드를 만들어서 실행합니다. (개인_취향)
        /// </summary>
        /// <param name="characterName"></param>
        /// <returns></returns>
        public static VCharacter CreateData(CharacterNames characterName)
        {
            Log.Info(LogTags.GameData, $"[Character] 기본 빌드의 캐릭터 기본 정보를 설정합니다. {characterName}");

            var data = new VCharacter();

            data.Name = characterName;
            data.NameString = characterName.ToString();

            // Class and ClassString are set only if character data is found; otherwise Class keeps
            // its default value and ClassString stays null.
            var characterData = JsonDataManager.FindCharacterDataClone(characterName);
            if (DataValidator.IsValid(characterData) == true)
            {
                data.Class = characterData.Class;
                data.ClassString = characterData.Class.ToString();
            }

            data.Level = 1;
            data.Experience = 0;

            data.Recipe = VCharacterRecipe.CreateDefault();
            data.Food = VCharacterFood.CreateDefault();
            data.Elixir = VCharacterElixir.CreateDefault();
            data.Essence = VCharacterEssence.CreateDefault();
            data.SoulGem = VCharacterSoulGem.CreateDefault();
            data.Relic = VCharacterRelic.CreateDefault();

            // The skill part is built for the given character, unlike the other parts, whose
            // defaults take no argument.
            data.Skill = VCharacterSkill.CreateDefault(characterName);

            data.Stat = new VCharacterStat();
            data.ItemCandidates = VItemCandidates.CreateDefault();

            return data;
        }
    }
}
