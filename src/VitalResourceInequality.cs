/*
 * A condition set on one vital value, plus the value to add when every condition holds.
 */
using System;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    [Serializable]
    public class VitalResourceInequality
    {
        public VitalConsumeTypes VitalConsume;

        public InequalityData[] Datas;

        public float AddValue;

        /// <summary>
        /// Every entry in Datas must hold, so an empty array returns true. For percent types each
        /// threshold is max * Value rounded, e.g. max 200 and Value 0.3 give 60, and the current
        /// value is compared against it. Other types pass the current value alone to each entry.
        /// </summary>
        public bool Compute(Vital vital)
        {
            int vitalValue = vital.GetCurrent(VitalConsume);

            if (VitalConsume.IsPercent())
            {
                int max = vital.GetMax(VitalConsume);
                for (int i = 0; i < Datas.Length; i++)
                {
                    int value = Mathf.RoundToInt(max * Datas[i].Value);
                    if (!Datas[i].Compute(vitalValue, value))
                    {
                        return false;
                    }
                }
            }
            else
            {
                for (int i = 0; i < Datas.Length; i++)
                {
                    if (!Datas[i].Compute(vitalValue))
                    {
                        return false;
                    }
                }
            }

            return true;
        }
    }
}
