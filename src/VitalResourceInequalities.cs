/*
 * Picks the add value of the first inequality whose Compute holds for the vital, so array order
 * sets priority. It returns 0 when none matches.
 */
using System;
using UnityEngine;

namespace ObmeRix
{
    [Serializable]
    public class VitalResourceInequalities
    {
        public VitalResourceInequality[] Inequalities;

        public float GetAddValue(Vital vital)
        {
            for (int i = 0; i < Inequalities.Length; i++)
            {
                if (Inequalities[i].Compute(vital))
                {
                    return Inequalities[i].AddValue;
                }
            }

            return 0f;
        }
    }
}
