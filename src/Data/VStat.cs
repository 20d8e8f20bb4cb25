using System;
using System.Collections.Generic;
using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// A stat effect saved with the profile (elixirs, food, essences, soul gems). The same modifier
    /// instances are added to and later removed from the character, so the amounts taken back
    /// always match what was added.
    /// </summary>
    [Serializable]
    public class VStat
    {
        [NonSerialized]
        public StatNames Name;
        /// <summary>
        /// Saved form of Name. OnLoadGameData converts it back.
        /// </summary>
        public string NameString;

        public List<StatModifier> Modifiers = new List<StatModifier>();

        public void OnLoadGameData()
        {
            TSEnumEx.ConvertTo(ref Name, NameString, false);
        }

        public void AddModifier(StatModifier modifier)
        {
            Modifiers.Add(modifier);
        }

        /// <summary>
        /// Does nothing without a character or without valid stat data.
        /// </summary>
        public void AddStatToCharacter(TSCharacter character)
        {
            if (character == null)
            {
                return;
            }

            StatData statData = JsonDataManager.FindStatDataClone(Name);
            if (statData.IsInvalid())
            {
                Log.Error("능력치 데이터가 올바르지 않아 능력치(" + Name.ToLogString() + ")를 추가할 수 없습니다.");
                return;
            }

            for (int i = 0; i < Modifiers.Count; i++)
            {
                character.Stat.Add(statData, Modifiers[i]);
            }
        }

        public void RemoveStatToCharacter(TSCharacter character)
        {
            if (character == null)
            {
                return;
            }

            for (int i = 0; i < Modifiers.Count; i++)
            {
                character.Stat.Remove(Name, Modifiers[i]);
            }
        }

        public string GetValueString()
        {
            if (Modifiers.Count == 1)
            {
                return Modifiers[0].GetValueString();
            }

            string[] values = new string[Modifiers.Count];
            for (int i = 0; i < Modifiers.Count; i++)
            {
                values[i] = Modifiers[i].GetValueString();
            }
            return string.Join(", ", values);
        }
    }
}
