/*
 * Stores a treasure class and four grade values for a relic drop, keyed directly by the Name
 * string. Because ParseData does nothing, GetKey is valid without parsing. Clone copies every
 * field, none of which are arrays.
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
    public class DropRelicData : IData<string>
    {
        public string Name;

        public int TreasureClass;

        /// <summary>
        /// Stored as read from the table. This class does not sum or roll them itself.
        /// </summary>
        public float Normal;
        public float Magic;
        public float Rare;
        public float Legendary;

        public string GetKey() => Name;

        public void ParseData()
        {
        }

        public void OnLoadData()
        {
        }

        public DropRelicData Clone()
        {
            return new DropRelicData()
            {
                Name = Name,
                TreasureClass = TreasureClass,
                Normal = Normal,
                Magic = Magic,
                Rare = Rare,
                Legendary = Legendary,
            };
        }
    }
}
