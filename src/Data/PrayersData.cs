/*
 * Describes a prayer row with one stat bonus, a synergy and the set of characters who may acquire
 * it. ParseData derives TID from Name and parses Acquirable_ into Acquirable. ContainsAcquirable
 * then checks a character against that array, and OnLoadData logs the stat.
 */
using System.Text;
using Sirenix.OdinInspector;
using BeldeRen;
using UnityEngine;
namespace ObmeRix.Data
{
    public class PrayersData : IData<int>
    {
        public int TID;

        public PrayersNames Name;

        public RelicSynergyNames Synergy;
        public CharacterNames[] Acquirable;

        public StatNames StatName;
        public float StatValue;

        public bool IsBlock;

        public string Acquirable_;

        /// <summary>
        /// A one-element array keeps Acquirable non-null before ParseData runs.
        /// </summary>
        public PrayersData()
        {
            Acquirable = new CharacterNames[1];
        }

        public int GetKey() => TID;

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(Name);

            Acquirable = DataConverter.ToEnumArray(Acquirable_, new CharacterNames[1]);
        }

        public void OnLoadData()
        {
            TSStatEx.LogStat(StringGetter.GetString(Name), StatName, StatValue);
        }

        /// <summary>
        /// A null or empty array gives false. Otherwise, any None entry admits every character, and
        /// a matching entry admits that character.
        /// </summary>
        public bool ContainsAcquirable(CharacterNames characterName)
        {
            if (Acquirable != null && Acquirable.Length > 0)
            {
                for (int i = 0; i < Acquirable.Length; i++)
                {
                    if (Acquirable[i] == CharacterNames.None)
                    {
                        return true; // Any 캐릭터가 획득 가능
                    }

                    if (Acquirable[i] == characterName)
                    {
                        return true; // 해당 캐릭터가 획득 가능
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Acquirable is shared by reference with the original. Acquirable_ is not copied.
        /// </summary>
        public PrayersData Clone()
        {
            return new PrayersData()
            {
                TID = TID,
                Name = Name,
                Synergy = Synergy,
                Acquirable = Acquirable,
                StatName = StatName,
                StatValue = StatValue,
                IsBlock = IsBlock,
            };
        }
    }
}
