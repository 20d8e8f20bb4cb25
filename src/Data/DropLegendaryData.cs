/*
 * Stores a chance value for each tier, keyed by Tier. ParseData and OnLoadData do nothing, so
 * GetKey works as soon as the row is loaded, and Clone copies both fields.
 */
using System;
using ObmeRix.Data;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using BeldeRen;
using Sirenix.OdinInspector;

namespace ObmeRix.Data
{
    [Serializable]
    public class DropLegendaryData : IData<int>
    {
        public int Tier;
        public float Chance;

        public DropLegendaryData()
        {
        }

        public int GetKey() => Tier;

        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }

        public DropLegendaryData Clone()
        {
            return new DropLegendaryData()
            {
                Tier = Tier,
                Chance = Chance,
            };
        }
    }
}
