/*
 * Tracks the one elixir the player character has consumed: its name, its price and the stat
 * entries it put on the player. AddElixir first strips the previous elixir's stats and skill. It
 * then builds a fresh record, applies each stat modifier to the player, teaches the elixir's skill
 * to the selected character and broadcasts an event. The VStat entries stored in the record are
 * what later removal and ApplyElixirStat work from, so they have to match what was added to the
 * player. OnLoadGameData restores the record's enum name and forwards the load call to each stored
 * stat.
 */
using BeldeRen;

namespace ObmeRix.Data
{
    [System.Serializable]
    public class VCharacterElixir
    {
        // <변수-선언>
        public VEatingElixir EatingElixir;

        // <함수-초기화>
        public static VCharacterElixir CreateDefault()
        {
            VCharacterElixir element = new VCharacterElixir();
            return element;
        }

        public void OnLoadGameData()
        {
            EatingElixir?.OnLoadGameData();
        }

        /// <summary>
        /// Re-adds the stats saved in EatingElixir.Stats to the player without consulting elixir
        /// data, for example after a saved record has been loaded.
        /// </summary>
        public void ApplyElixirStat()
        {
            if (EatingElixir != null)
            {
                if (DataValidator.IsValid(EatingElixir.Stats))
                {
                    for (int i = 0; i < EatingElixir.Stats.Count; i++)
                    {
                        Log.Info(LogTags.Elixir,
                            "비약({0})의 능력치 효과({1}, {2})를 플레이어 캐릭터에 적용합니다.",
                            StringGetter.GetString(EatingElixir.Name),
                            EatingElixir.Stats[i].Name.ToLogString(),
                            EatingElixir.Stats[i].GetValueString());

                        EatingElixir.Stats[i].AddStatToCharacter(Singleton<CharacterManager>.Instance.Player);
                    }
                }
            }
        }

        // <함수-설정/갱신>
        public void AddElixir(ElixirData elixirData, int price = 0)
        {
            // Runs before validation, so the previous elixir's stats and skill come off even when
            // the new elixirData is then rejected.
            RemoveElixir();

            if (DataValidator.IsValid(elixirData) == false)
            {
                return;
            }

            Log.Info(LogTags.Elixir, "비약({0})을 등록하고 효과를 플레이어 캐릭터에 적용합니다.", StringGetter.GetString(elixirData.Name));
            // The record is created before any stats are applied because AddElixirStats appends
            // each applied VStat into its Stats list.
            EatingElixir = new VEatingElixir()
            {
                Name = elixirData.Name,
                NameString = elixirData.Name.ToString(),
                Price = price,
            };

            AddElixirStats(elixirData, EatingElixir);
            AddElixirSkill(elixirData);

            // Sent only after elixirData passed validation and its effects were applied.
            GlobalEvent.Send(GlobalEventType.PLAYER_CHARACTER_EAT_ELIXIR);
        }

        // <함수-설정/갱신>
        private void AddElixirStats(ElixirData elixirData, VEatingElixir eatingElixir)
        {
            if (DataValidator.IsValid(elixirData) == false)
            {
                return;
            }

            StatData stat;
            StatModifier modifier;

            for (int i = 0; i < elixirData.Stats.Length; i++)
            {
                stat = JsonDataManager.FindStatDataClone(elixirData.Stats[i]);
                modifier = new StatModifier(elixirData.StatValues[i], stat.Mod);
                VStat eatingStat = new VStat()
                {
                    Name = elixirData.Stats[i],
                    NameString = elixirData.Stats[i].ToString(),
                };

                eatingStat.AddModifier(modifier);
                eatingStat.AddStatToCharacter(Singleton<CharacterManager>.Instance.Player);

                eatingElixir.Stats.Add(eatingStat);

                Log.Info(LogTags.Elixir,
                    "비약({0})의 능력치 효과({1}, {2})를 플레이어 캐릭터에 적용하고 세이브 데이터에 등록합니다.",
                    StringGetter.GetString(elixirData.Name),
                    eatingStat.Name.ToLogString(),
                    eatingStat.GetValueString());
            }
        }

        // <함수-설정/갱신>
        private void AddElixirSkill(ElixirData elixirData)
        {
            if (DataValidator.IsValid(elixirData) == false)
            {
                return;
            }

            // With no selected character the skill is skipped, while the stats added just before
            // stay on the player.
            VCharacter vCharacter = GameApp.GetSelectedCharacter();
            if (vCharacter == null)
            {
                return;
            }

            SkillData skillData = JsonDataManager.FindSkillDataClone(elixirData.Skill);
            if (DataValidator.IsValid(skillData))
            {
                Log.Info(LogTags.Elixir, "비약({0})의 기술({1})을 세이브 데이터에 등록합니다.",
                    StringGetter.GetString(elixirData.Name), elixirData.Skill.ToLogString());
                vCharacter.Skill.Learn(skillData);
            }
        }

        // <함수-설정/갱신>
        private void RemoveElixir()
        {
            // Elixir data is looked up only to validate the stored name and to find the skill.
            // Stat removal uses the saved VStat entries, not current data, and if the lookup fails
            // nothing at all is removed.
            if (EatingElixir != null)
            {
                ElixirData elixir = JsonDataManager.FindElixirDataClone(EatingElixir.Name);
                if (DataValidator.IsValid(elixir))
                {
                    Log.Info(LogTags.Elixir, "비약({0})의 효과를 삭제합니다.", EatingElixir.Name.ToLogString());
                    RemoveElixirStats(EatingElixir);
                    RemoveElixirSkill(elixir);
                }
            }
        }

        // <함수-설정/갱신>
        private void RemoveElixirStats(VEatingElixir eatingElixir)
        {
            for (int i = 0; i < eatingElixir.Stats.Count; i++)
            {
                Log.Info(LogTags.Elixir, "비약({0})의 능력치 효과({1}, {2})를 플레이어 캐릭터에게서 삭제합니다.",
                    StringGetter.GetString(eatingElixir.Name),
                    eatingElixir.Stats[i].Name.ToLogString(),
                    eatingElixir.Stats[i].GetValueString());

                eatingElixir.Stats[i].RemoveStatToCharacter(Singleton<CharacterManager>.Instance.Player);
            }
        }

        // <함수-설정/갱신>
        private void RemoveElixirSkill(ElixirData elixirData)
        {
            if (DataValidator.IsValid(elixirData) == false)
            {
                return;
            }

            VCharacter vCharacter = GameApp.GetSelectedCharacter();
            if (vCharacter == null)
            {
                return;
            }

            Log.Info(LogTags.Elixir, "비약({0})의 기술({1})을 세이브 데이터에서 삭제합니다.",
                StringGetter.GetString(elixirData.Name), elixirData.Skill.ToLogString());

            // Removes the skill by the name in current elixir data, from the selected character.
            vCharacter.Skill.Remove(elixirData.Skill);
        }

        // <함수-초기화>
        public void Clear()
        {
            // Drops the record only; it does not go through RemoveElixir, so stats and skill
            // already on the character are left as they are.
            if (EatingElixir != null)
            {
                Log.Info(LogTags.Elixir, "등록된 비약({0})을 삭제합니다.", StringGetter.GetString(EatingElixir.Name));
                EatingElixir = null;
            }
        }
    }
}
