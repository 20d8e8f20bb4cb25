/*
 * Describes a food row with a grade, a heal rate, a duration and a price, plus up to two stat
 * bonuses. ParseData derives TID from Name and compacts the two stat columns into the Stats and
 * StatValues arrays, dropping None names and zero values. OnLoadData logs those arrays, so it
 * expects ParseData to have run first.
 */
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using BeldeRen;

namespace ObmeRix.Data
{
    public class FoodData : IData<int>
    {
        public int TID;

        public FoodNames Name;

        public GradeNames Grade;

        public float HealRate;

        public StatNames[] Stats;
        public float[] StatValues;

        public StatNames StatName1;
        public StatNames StatName2;
        public float StatValue1;
        public float StatValue2;

        public int DurationStage;

        public CurrencyNames Currency;
        public int Price;

        /// <summary>
        /// Gives Stats and StatValues one-element arrays so they are never null before ParseData.
        /// </summary>
        public FoodData()
        {
            Stats = new StatNames[1];
            StatValues = new float[1];
        }

        public int GetKey() => TID;

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(Name);

            SetupStatNames();
            SetupStatValues();
        }

        public void OnLoadData()
        {
            TSStatEx.LogStat(StringGetter.GetString(Name), Stats, StatValues);
        }

        /// <summary>
        /// Keeps the non-None names among StatName1 and StatName2 in order. For example, None and X
        /// gives { X }.
        /// </summary>
        private void SetupStatNames()
        {
            if (StatName1 != StatNames.None && StatName2 != StatNames.None)
            {
                Stats = new StatNames[] { StatName1, StatName2 };
                return;
            }

            if (StatName1 != StatNames.None)
            {
                Stats = new StatNames[] { StatName1 };
                return;
            }

            if (StatName2 != StatNames.None)
            {
                Stats = new StatNames[] { StatName2 };
                return;
            }

            // With both names None, the result is a one-element array holding the enum's default
            // value, not an empty array.
            Stats = new StatNames[1];
        }

        /// <summary>
        /// Uses IsZero to skip zero values. For example, 3 and 0 gives { 3 }, and both zero gives a
        /// one-element array of 0.
        /// </summary>
        private void SetupStatValues()
        {
            if (!StatValue1.IsZero() && !StatValue2.IsZero())
            {
                StatValues = new float[] { StatValue1, StatValue2 };
                return;
            }

            if (!StatValue1.IsZero())
            {
                StatValues = new float[] { StatValue1 };
                return;
            }

            if (!StatValue2.IsZero())
            {
                StatValues = new float[] { StatValue2 };
                return;
            }

            StatValues = new float[1];
        }

        /// <summary>
        /// Stats and StatValues are shared with the original. The numbered stat columns are left at
        /// their defaults in the clone.
        /// </summary>
        public FoodData Clone()
        {
            return new FoodData()
            {
                TID = TID,
                Name = Name,
                Grade = Grade,
                HealRate = HealRate,
                Stats = Stats,
                StatValues = StatValues,
                DurationStage = DurationStage,
                Currency = Currency,
                Price = Price,
            };
        }
    }
}
