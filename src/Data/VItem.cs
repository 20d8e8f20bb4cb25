/*
 * Holds one item's saved state: ids, level, slot indices, several enum properties, stat options
 * and runeword skill options. Each enum has a NonSerialized field paired with a string field. The
 * setters write both, and OnLoadGameData rebuilds the enums from the strings, then has the stat
 * and runeword options do their own loading. Setup methods pull in the selected profile for
 * difficulty and SID, and the selected character for base stats. UpgradeRuneword turns the item
 * into a legendary runeword carrying a skill option built from runeword data, which GetDescString
 * formats into the skill description.
 */
using System.Collections.Generic;
using ObmeRix.Data.Game;
using ObmeRix.Setting;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    [System.Serializable]
    public class VItem
    {
        /// <summary>
        /// Assigned by Generate from the selected profile's GenerateItemSID.
        /// </summary>
        public int SID;
        public int Level;
        /// <summary>
        /// Toggle slot in the inventory bag. GetSlotIndex treats -1 as no slot, and SetSlotIndex
        /// only stores 0 to 39.
        /// </summary>
        public int SlotIndex;
        public int SellIndex;

        /// <summary>
        /// These enums are not serialized; each is restored by OnLoadGameData from the matching
        /// string field below.
        /// </summary>
        [System.NonSerialized]
        public ItemNames Name;
        [System.NonSerialized]
        public CharacterNames Owner;
        [System.NonSerialized]
        public GradeNames Grade;
        [System.NonSerialized]
        public DifficultyLevels Difficulty;
        [System.NonSerialized]
        public ToggleSlotTypes ToggleSlotType;
        [System.NonSerialized]
        public EquipmentSlotTypes EquipedSlotType;
        [System.NonSerialized]
        public ItemAssingedSlots AssingedSlot;

        /// <summary>
        /// Saved forms of the enums above; every setter and reset method keeps them in step with
        /// the enum.
        /// </summary>
        public string NameString;
        public string OwnerString;
        public string GradeString;
        public string DifficultyString;
        public string ToggleSlotTypeString;
        public string EquipedSlotTypeString;
        public string AssingedSlotString;

        /// <summary>
        /// Initialized inline because the option and lookup methods use StatOptions.Stats without a
        /// null check.
        /// </summary>
        public VItemOptions StatOptions = new VItemOptions();
        /// <summary>
        /// GetDescString reads only the first entry.
        /// </summary>
        public List<RunewordOption> RunewordOptions = new List<RunewordOption>();     // 룬워드가 가진 스킬 옵션들

        public VItem()
        {
        }

        /// <summary>
        /// Sets only the name; grade, owner, slots and stats are filled in later by the setter
        /// methods.
        /// </summary>
        public VItem(ItemNames itemName)
        {
            this.Name = itemName;
            this.NameString = itemName.ToString();
        }

        /// <summary>
        /// Must run after deserialization so the enums match their saved strings. A null
        /// StatOptions or invalid RunewordOptions is skipped rather than loaded.
        /// </summary>
        public void OnLoadGameData()
        {
            TSEnumEx.ConvertTo<ItemNames>(ref this.Name, this.NameString, false);
            TSEnumEx.ConvertTo<CharacterNames>(ref this.Owner, this.OwnerString, false);
            TSEnumEx.ConvertTo<GradeNames>(ref this.Grade, this.GradeString, false);
            TSEnumEx.ConvertTo<DifficultyLevels>(ref this.Difficulty, this.DifficultyString, false);
            TSEnumEx.ConvertTo<ToggleSlotTypes>(ref this.ToggleSlotType, this.ToggleSlotTypeString, false);
            TSEnumEx.ConvertTo<EquipmentSlotTypes>(ref this.EquipedSlotType, this.EquipedSlotTypeString, false);
            TSEnumEx.ConvertTo<ItemAssingedSlots>(ref this.AssingedSlot, this.AssingedSlotString, false);

            if (this.StatOptions != null)
            {
                this.StatOptions.OnLoadGameData();
            }

            if (DataValidator.IsValid(this.RunewordOptions))
            {
                var count = this.RunewordOptions.Count;
                for (var i = 0; i < count; i++)
                {
                    this.RunewordOptions[i].OnLoadGameData();
                }
            }
        }

        /// <summary>
        /// Replaces this item's stat options with Clone() results of the other item's options;
        /// runeword options are not copied.
        /// </summary>
        public void CopyOptions(VItem iteminfo)
        {
            this.StatOptions.Stats.Clear();
            List<ItemOption> options = iteminfo.GetOptions();
            int count = options.Count;
            for (int i = 0; i < count; i++)
            {
                this.StatOptions.Stats.Add(options[i].Clone());
            }
        }

        /// <summary>
        /// Records the selected profile's difficulty, falling back to Adventure when no profile is
        /// selected.
        /// </summary>
        public void SetDifficulty()
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                this.Difficulty = profile.Difficulty;
                this.DifficultyString = profile.Difficulty.ToString();
                Log.Info(LogTags.Item, $"아이템({this.Name.ToLogString()})의 획득 난이도({StringGetter.GetString(this.Difficulty)})를 설정합니다.");
            }
            else
            {
                this.Difficulty = DifficultyLevels.Adventure;
                this.DifficultyString = DifficultyLevels.Adventure.ToString();
            }
        }

        public void SetOwner(CharacterNames characterName)
        {
            this.Owner = characterName;
            this.OwnerString = characterName.ToString();
        }

        public void SetGrade(GradeNames grade)
        {
            this.Grade = grade;
            this.GradeString = grade.ToString();
        }

        /// <summary>
        /// A single non-None grade in the data is used as is; anything else becomes Normal. That
        /// covers more than one listed grade or a lone None, so [None] gives Normal.
        /// </summary>
        public void SetDefaultGrade(ItemData itemData)
        {
            if (itemData.Grades.Length == 1 && itemData.Grades[0] != GradeNames.None)
            {
                this.SetGrade(itemData.Grades[0]);
            }
            else
            {
                this.SetGrade(GradeNames.Normal);
            }
        }

        public void SetLevel(int level)
        {
            this.Level = level;
            Log.Info(LogTags.Item, string.Format("아이템({0})의 레벨({1})을 설정합니다.",
                this.Name.ToLogString(), this.Level));
        }

        /// <summary>
        /// Adds without bounds, so a negative value lowers the level.
        /// </summary>
        public void AddLevel(int level)
        {
            this.Level += level;
            Log.Info(LogTags.Item, string.Format("아이템({0})의 레벨({1})을 설정합니다. (추가 값:{2})",
                this.Name.ToLogString(), this.Level, level));
        }

        /// <summary>
        /// Returns early when unchanged, so there is no log for repeated assignments; the log
        /// language follows the game setting.
        /// </summary>
        public void SetAssingedSlot(ItemAssingedSlots assingedSlot)
        {
            if (this.AssingedSlot == assingedSlot)
            {
                return;
            }

            this.AssingedSlot = assingedSlot;
            this.AssingedSlotString = assingedSlot.ToString();

            if (Singleton<GameSetting>.Instance.Language.Name == LanguageNames.Korean)
            {
                Log.Info(LogTags.Item, string.Format("아이템({0})의 할당 슬롯({1})을 설정합니다.",
             this.Name.ToLogString(), this.AssingedSlot));
            }
            else
            {
                Log.Info(LogTags.Item, string.Format("Sets the assinged slot ({0}) for the item ({1}).",
             this.AssingedSlot, this.Name.ToLogString()));
            }


        }

        /// <summary>
        /// Logs the old slot before clearing it, then stores None with an empty string.
        /// </summary>
        public void ResetAssingedSlot()
        {
            Log.Info(LogTags.Item, string.Format("아이템({0})의 할당 슬롯({1})을 초기화합니다.",
                this.Name.ToLogString(), this.AssingedSlot));

            this.AssingedSlot = ItemAssingedSlots.None;
            this.AssingedSlotString = string.Empty;
        }

        public void SetEquipedSlot(EquipmentSlotTypes equipmentSlot)
        {
            this.EquipedSlotType = equipmentSlot;
            this.EquipedSlotTypeString = equipmentSlot.ToString();
        }

        public void ResetEquipedSlot()
        {
            this.EquipedSlotType = EquipmentSlotTypes.None;
            this.EquipedSlotTypeString = string.Empty;
        }

        /// <summary>
        /// Maps Equipment and Consumable to the Equipment tab, Essence to CharacterEssence, Rune to
        /// Rune, and ETC, Prayers and Soulgem to Quest. Any other type leaves ToggleSlotType
        /// unchanged.
        /// </summary>
        public void SetToggleSlot(ItemData itemData)
        {
            switch (itemData.Type)
            {
                case ItemTypes.Equipment:
                case ItemTypes.Consumable:
                    this.SetToggleSlot(ToggleSlotTypes.Equipment);
                    break;

                case ItemTypes.Essence:
                    this.SetToggleSlot(ToggleSlotTypes.CharacterEssence);
                    break;

                case ItemTypes.Rune:
                    this.SetToggleSlot(ToggleSlotTypes.Rune);
                    break;

                case ItemTypes.ETC:
                case ItemTypes.Prayers:
                case ItemTypes.Soulgem:
                    this.SetToggleSlot(ToggleSlotTypes.Quest);
                    break;
            }
        }

        public void SetToggleSlot(ToggleSlotTypes toggleSlot)
        {
            this.ToggleSlotType = toggleSlot;
            this.ToggleSlotTypeString = toggleSlot.ToString();
        }

        /// <summary>
        /// Requires Name to be set first; for an item with no name it logs an error and leaves SID
        /// as it was.
        /// </summary>
        public void Generate()
        {
            if (this.Name != ItemNames.None)
            {
                var profile = GameApp.GetSelectedProfile();
                this.SID = profile.GenerateItemSID();
                Log.Info(LogTags.Item, $"아이템({this.Name.ToLogString()})의 SID를 할당합니다. SID: {this.SID.ToSelectString()}");
            }
            else
            {
                Log.Error("설정되지 않은 아이템의 SID를 할당할 수 없습니다.");
            }
        }

        /// <summary>
        /// Returns the first option matching both stat name and option type, or null.
        /// </summary>
        public ItemOption FindStatOption(StatNames statName, ItemOptionTypes type)
        {
            if (0 < this.StatOptions.Stats.Count)
            {
                var count = this.StatOptions.Stats.Count;
                for (int i = 0; i < count; i++)
                {
                    if (this.StatOptions.Stats[i].Name == statName &&
                        this.StatOptions.Stats[i].Type == type)
                    {
                        return this.StatOptions.Stats[i];
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 기본 스탯 찾기
        /// </summary>
        public ItemOption[] GetTypeInBaseStats()
        {
            // Collects Base and ByType options in list order. It returns null, not an empty array,
            // when the item has no options at all, but an empty array when options exist and none
            // match.
            List<ItemOption> stats = new List<ItemOption>();

            if (0 < this.StatOptions.Stats.Count)
            {
                var baseCount = 0;

                var statCount = this.StatOptions.Stats.Count;
                for (int i = 0; i < statCount; i++)
                {
                    ItemOption option = this.StatOptions.Stats[i];
                    switch (option.Type)
                    {
                        case ItemOptionTypes.Base:
                            {
                                stats.Add(this.StatOptions.Stats[i]);
                                ++baseCount;
                                break;
                            }
                        case ItemOptionTypes.ByType:
                            {
                                stats.Add(this.StatOptions.Stats[i]);
                                break;
                            }
                    }
                }

                return stats.ToArray();
            }

            return null;
        }

        /// <summary>
        /// 원하는 타입의 옵션 반환
        /// </summary>
        public ItemOption[] GetTypeInOptions(ItemOptionTypes Type)
        {
            // Same null-versus-empty rule as GetTypeInBaseStats: null only when the item has no
            // options.
            List<ItemOption> stats = new List<ItemOption>();

            if (0 < this.StatOptions.Stats.Count)
            {
                var statCount = this.StatOptions.Stats.Count;
                for (int i = 0; i < statCount; i++)
                {
                    if (this.StatOptions.Stats[i].Type == Type)
                    {
                        stats.Add(this.StatOptions.Stats[i]);
                    }
                }
                return stats.ToArray();
            }

            return null;
        }

        public bool ContainsSlotIndex(int slotIndex)
        {
            if (this.SlotIndex == slotIndex)
            {
                return true;
            }
            return false;
        }

        public void SetSlotIndex(int slotindex)
        {
            // Accepts -1 to 39. A value of 40 or -2 logs a warning, and -1 returns without change,
            // so SlotIndex keeps its previous value.
            if (slotindex < -1 || 40 <= slotindex)
            {
                Log.Warning(LogTags.Item, "아이템({0})의 슬롯 인덱스를 설정할 수 없습니다. 인덱스 값({1})이 범위(0 ~ 40)를 초과합니다. 현재 슬롯 인덱스: {2}", this.Name.ToLogString(), slotindex.ToErrorString(), this.SlotIndex);
                return;
            }

            if (slotindex == -1)
            {
                return;
            }

            this.SlotIndex = slotindex;
            Log.Info(LogTags.Item, "아이템({0})의 소지품 가방 토글 슬롯의 인덱스({1})를 설정합니다.", this.Name.ToLogString(), slotindex.ToSelectString());
        }

        public void GetSlotIndex(ref List<int> indexList)
        {
            // Appends only a real slot, skipping -1.
            if (this.SlotIndex != -1)
            {
                indexList.Add(this.SlotIndex);
            }
        }

        public int GetOptionCount()
        {
            return this.StatOptions.Stats.Count;
        }

        public List<ItemOption> GetOptions()
        {
            return this.StatOptions.Stats;
        }

        public ItemOption FindOptionStats(int index)
        {
            // No bounds check; an index outside Stats throws from the List indexer.
            return this.StatOptions.Stats[index];
        }

        /// <summary>
        /// Uses the currently selected character as owner; the overload below takes an explicit
        /// owner instead.
        /// </summary>
        public void SetBaseStat()
        {
            VCharacter character = GameApp.GetSelectedCharacter();
            this.StatOptions.SetBaseStat(this, character.Name);
        }

        public void SetBaseStat(CharacterNames ownerName)
        {
            this.StatOptions.SetBaseStat(this, ownerName);
        }

        public void SetSubOption()
        {
            this.StatOptions.SetupSubOptions(this);
        }

        /// <summary>
        /// The rename must come first because AddRunewordOption looks up runeword data by the new
        /// Name. The option is appended, so existing runeword options stay.
        /// </summary>
        public void UpgradeRuneword(ItemNames itemName)
        {
            this.Name = itemName;
            this.NameString = itemName.ToString();

            this.SetGrade(GradeNames.Legendary);
            Log.Info(LogTags.Item, $"아이템({itemName.ToLogString()})의 등급을 전설로 설정합니다.");

            this.AddRunewordOption();
        }

        private void AddRunewordOption()
        {
            // A range hitmark takes precedence over a range buff. If both are None, or the clone
            // lookup is invalid, nothing is added.
            var runewordData = JsonDataManager.FindRunewordData(this.Name);
            if (DataValidator.IsValid(runewordData))
            {
                if (runewordData.RangeHitmark != HitmarkNames.None)
                {
                    var hitmarkData = ScriptableDataManager.FindHitmarkClone(runewordData.RangeHitmark);
                    if (DataValidator.IsValid(hitmarkData))
                    {
                        var option = new RunewordOption(runewordData.Skill);
                        option.Setup(hitmarkData);
                        this.RunewordOptions.Add(option);
                    }
                }
                else if (runewordData.RangeBuff != BuffNames.None)
                {
                    var buffData = ScriptableDataManager.FindBuffClone(runewordData.RangeBuff);
                    if (DataValidator.IsValid(buffData))
                    {
                        var option = new RunewordOption(runewordData.Skill);
                        option.Setup(buffData);
                        this.RunewordOptions.Add(option);
                    }
                }
            }
        }

        public string GetDescString()
        {
            // The skill is found by reusing the item's enum name as a SkillNames name.
            SkillNames skillName = this.Name.ToString().ConvertTo<SkillNames>();
            // Without runeword options or data, it falls back to the plain level-1 description.
            if (!DataValidator.IsValid(this.RunewordOptions))
            {
                return StringGetter.GetDescString(skillName, 1);
            }

            var runewordData = JsonDataManager.FindRunewordData(this.Name);
            if (!DataValidator.IsValid(runewordData))
            {
                return StringGetter.GetDescString(skillName, 1);
            }

            // Values are collected in a fixed order and each is added only when non-zero. For
            // hitmarks this is damage ratio, fixed damage, linked and additional magnification;
            // for buffs it is duration, then stat value. Omitted values shift the later
            // placeholders. For example, ratio 0.5 with fixed damage 0 yields one value.
            var values = new List<string>();
            if (runewordData.RangeHitmark != HitmarkNames.None)
            {
                var ratio = this.RunewordOptions[0].DamageRatio;
                if (0 < ratio)
                {
                    var value = "<style=Value>" + ratio.GetPercentString() + "</style>";
                    values.Add(value);
                }

                var damage = this.RunewordOptions[0].FixedDamage;
                if (0 < damage)
                {
                    var value = "<style=Value>" + damage.GetValueString() + "</style>";
                    values.Add(value);
                }

                var mag = this.RunewordOptions[0].LinkedMagnification;
                if (0 < mag)
                {
                    var value = "<style=Value>" + mag.GetPercentString() + "</style>";
                    values.Add(value);
                }

                var mag2 = this.RunewordOptions[0].AdditionalDamageMagnification;
                if (0 < mag2)
                {
                    var value = "<style=Value>" + mag2.GetPercentString() + "</style>";
                    values.Add(value);
                }
            }

            if (runewordData.RangeBuff != BuffNames.None)
            {
                if (!this.RunewordOptions[0].Duration.IsZero())
                {
                    var duration = this.RunewordOptions[0].Duration;
                    var value = "<style=Value>" + duration + "</style>";
                    values.Add(value);
                }

                if (!this.RunewordOptions[0].StatValue.IsZero())
                {
                    var statValue = this.RunewordOptions[0].StatValue;
                    string value;
                    // Percent-type stats are shown through GetPercentString; other stats are shown
                    // as the raw number.
                    if (StatEnumChecker.IsPercent(this.RunewordOptions[0].StatName))
                    {
                        value = "<style=Value>" + statValue.GetPercentString() + "</style>";
                    }
                    else
                    {
                        value = "<style=Value>" + statValue + "</style>";
                    }

                    values.Add(value);
                }
            }

            return StringGetter.GetValueDescString(skillName, values.ToArray());
        }

        /// <summary>
        /// Always gives the level-1 description without runeword values filled in.
        /// </summary>
        public string GetRangeDescString()
        {
            SkillNames skillName = this.Name.ToString().ConvertTo<SkillNames>();
            return StringGetter.GetDescString(skillName, 1);
        }
    }
}
