/*
 * Describes an elixir row whose up to two stat columns are compacted into the Stats and StatValues
 * arrays during ParseData. ParseData also derives TID from Name. OnLoadData then logs the name
 * together with those arrays, so it relies on ParseData having run first.
 */
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using BeldeRen;

namespace ObmeRix.Data
{
    public class ElixirData : IData<int>
    {
        public int TID;

        public ElixirNames Name;

        public SkillNames Skill;

        /// <summary>
        /// Built by SetupStatNames and SetupStatValues from the numbered columns below. Until
        /// ParseData runs, they hold the constructor's one-element arrays.
        /// </summary>
        public StatNames[] Stats;
        public float[] StatValues;

        public StatNames StatName1;
        public StatNames StatName2;
        public float StatValue1;
        public float StatValue2;

        public CurrencyNames Currency;
        public int Price;

        public ElixirData()
        {
            Stats = new StatNames[1];
            StatValues = new float[1];
        }

        public int GetKey() => TID;

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(Name);

            // Names and values are compacted separately: names skip None, and values skip entries
            // that IsZero reports as zero.
            SetupStatNames();
            SetupStatValues();
        }

        public void OnLoadData()
        {
            TSStatEx.LogStat(StringGetter.GetString(Name), Stats, StatValues);
        }

        /// <summary>
        /// Keeps whichever of StatName1 and StatName2 are not None, in that order. For example,
        /// None and X gives a one-element array holding X.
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

            // With both names None, Stats becomes a one-element array holding the enum's default
            // value rather than an empty array.
            Stats = new StatNames[1];
        }

        /// <summary>
        /// Same rule for values. For example, 0 and 5 gives { 5 }, and both zero gives a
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
        /// Shares the Stats and StatValues arrays with the original. StatName1/2 and StatValue1/2
        /// are not copied, so calling ParseData on a clone would rebuild the arrays from empty
        /// columns.
        /// </summary>
        public ElixirData Clone()
        {
            return new ElixirData()
            {
                TID = TID,
                Name = Name,
                Skill = Skill,
                Stats = Stats,
                StatValues = StatValues,
                Currency = Currency,
                Price = Price,
            };
        }
    }
}
