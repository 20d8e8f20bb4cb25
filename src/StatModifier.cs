/*
 * Holds one stat modifier: its value, its kind, its application order and an optional source
 * component that is not serialized. Constructors that take no order use the numeric value of the
 * type as the order, so modifiers of the same type share an order by default. GetValueString
 * formats PercentAdd and PercentMult values as percentages and every other type as a plain value.
 */
using System;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 스탯 수정자(Stat_Modifier)
    /// </summary>
    [Serializable]
    public class StatModifier
    {
        public float Value;
        public StatModType Type;
        /// <summary>
        /// Defaults to (int)Type when a constructor receives no explicit order.
        /// </summary>
        public int Order;

        [NonSerialized]
        public Component Source;

        public StatModifier()
        {
        }

        public StatModifier(float value, StatModType type, int order, Component source)
        {
            Value = value;
            Type = type;
            Order = order;
            Source = source;
        }

        public StatModifier(float value, StatModType type) : this(value, type, (int)type, null)
        {
        }

        public StatModifier(float value, StatModType type, int order) : this(value, type, order, null)
        {
        }

        public StatModifier(float value, StatModType type, Component source) : this(value, type, (int)type, source)
        {
        }

        public string GetValueString()
        {
            switch (Type)
            {
                case StatModType.PercentAdd:
                case StatModType.PercentMult:
                    return Value.GetPercentString();

                default:
                    return Value.GetValueString();
            }
        }
    }
}
