using System;
using ObmeRix.Passive;
using UnityEngine;

namespace BeldeRen
{
    /// <summary>
    /// One comparison "value Operator Value": Under is &lt;, Over is &gt;, Equal is ==, Below is
    /// &lt;= and More is &gt;=. None always passes. Value is a plain number, or a fraction of a
    /// maximum when the caller turns it into a threshold first.
    /// </summary>
    [Serializable]
    public class InequalityData
    {
        public PassiveOperator Operator;
        public float Value;

        public bool Compute(int value)
        {
            return Compare(value, Operator, Value);
        }

        public bool Compute(int value, int threshold)
        {
            return Compare(value, Operator, threshold);
        }

        public static bool Compare(float value, PassiveOperator passiveOperator, float threshold)
        {
            switch (passiveOperator)
            {
                case PassiveOperator.Under:
                    return value < threshold;
                case PassiveOperator.Over:
                    return value > threshold;
                case PassiveOperator.Equal:
                    return Mathf.Approximately(value, threshold);
                case PassiveOperator.Below:
                    return value <= threshold;
                case PassiveOperator.More:
                    return value >= threshold;
            }

            return true;
        }
    }
}
