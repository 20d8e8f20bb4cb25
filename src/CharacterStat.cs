/*
 * Value is computed lazily: BaseValue and every modifier change only mark the stat dirty, and the
 * next read runs CalculateFinalValue once and caches the result. AddModifier keeps the list sorted
 * by Order, and that order decides which PercentAdd modifiers sit next to each other and are
 * summed together. The lookup helpers search the list by value or by source without changing it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 능력치 하나. 기본값(BaseValue)에 수정자(StatModifier)들을 Order 순서대로 적용한 결과가 Value입니다.
    /// Flat, Use와 PercentPoint(%p)는 더하고, PercentAdd는 이어지는 것끼리 합한 비율을 한 번에 곱하고, PercentMult는 각각 곱하고,
    /// DiminishingReturns는 1 - (1 - a)(1 - b)... 로 겹친 값을 더합니다. (Once는 StatSystem이 저장하지 않습니다.)
    /// </summary>
    [Serializable]
    public class CharacterStat
    {
        public StatNames Name;

        private float _baseValue;
        private float _value;
        /// <summary>
        /// Starts true so the first read computes from the base value.
        /// </summary>
        private bool _isDirty = true;

        private readonly List<StatModifier> _modifiers = new List<StatModifier>();

        public float BaseValue
        {
            get { return _baseValue; }
            set
            {
                _baseValue = value;
                _isDirty = true;
            }
        }

        public float Value
        {
            get
            {
                if (_isDirty)
                {
                    _value = CalculateFinalValue();
                    _isDirty = false;
                }

                return _value;
            }
        }

        public string ValueString
        {
            get { return Value.GetValueString(); }
        }

        public int ModifierCount
        {
            get { return _modifiers.Count; }
        }

        public void AddModifier(StatModifier modifier)
        {
            if (modifier == null)
            {
                return;
            }

            // Order가 더 큰 첫 수정자 앞에 넣어, 같은 Order끼리는 추가된 순서를 유지합니다.
            int index = _modifiers.Count;
            // Example: with orders 0, 0 and 100, a new order-0 modifier goes in at index 2, after
            // the existing order-0 entries and before the 100.
            for (int i = 0; i < _modifiers.Count; i++)
            {
                if (_modifiers[i].Order > modifier.Order)
                {
                    index = i;
                    break;
                }
            }

            _modifiers.Insert(index, modifier);
            _isDirty = true;
        }

        public bool RemoveModifier(StatModifier modifier)
        {
            // Marks dirty only when something was removed; removing a modifier that is not present
            // leaves the cache valid.
            if (_modifiers.Remove(modifier))
            {
                _isDirty = true;
                return true;
            }

            return false;
        }

        public void ClearModifiers()
        {
            _modifiers.Clear();
            _isDirty = true;
        }

        /// <summary> 값이 같은 첫 번째 수정자. 없으면 null. </summary>
        public StatModifier GetStatModifier(float value)
        {
            for (int i = 0; i < _modifiers.Count; i++)
            {
                // Approximately tolerates float error, so a value reached by arithmetic can still
                // match.
                if (Mathf.Approximately(_modifiers[i].Value, value))
                {
                    return _modifiers[i];
                }
            }

            return null;
        }

        /// <summary> source가 추가한 수정자들. 없으면 빈 리스트. </summary>
        public List<StatModifier> GetModifiers(Component source)
        {
            List<StatModifier> result = new List<StatModifier>();
            for (int i = 0; i < _modifiers.Count; i++)
            {
                // Compared by reference; a null source matches modifiers added without one.
                if (_modifiers[i].Source == source)
                {
                    result.Add(_modifiers[i]);
                }
            }

            return result;
        }

        private float CalculateFinalValue()
        {
            // Example in list order: base 10, Flat +5, PercentAdd 0.1 and 0.2, PercentMult 0.5
            // gives 15, then 15 × 1.3 = 19.5, then 19.5 × 1.5 = 29.25.
            float finalValue = _baseValue;
            float sumPercentAdd = 0f;
            float diminishingRemain = 1f;
            bool hasDiminishing = false;

            for (int i = 0; i < _modifiers.Count; i++)
            {
                StatModifier modifier = _modifiers[i];
                switch (modifier.Type)
                {
                    case StatModType.Flat:
                    case StatModType.Use:
                    case StatModType.PercentPoint:
                    // None is treated like Flat.
                    case StatModType.None:
                        finalValue += modifier.Value;
                        break;

                    case StatModType.PercentAdd:
                        sumPercentAdd += modifier.Value;
                        // 이어지는 PercentAdd가 끝나는 곳에서 합한 비율을 한 번에 곱합니다.
                        if ((i + 1 >= _modifiers.Count) || (_modifiers[i + 1].Type != StatModType.PercentAdd))
                        {
                            finalValue *= 1f + sumPercentAdd;
                            sumPercentAdd = 0f;
                        }
                        break;

                    case StatModType.PercentMult:
                        finalValue *= 1f + modifier.Value;
                        break;

                    case StatModType.DiminishingReturns:
                        // Two DiminishingReturns of 0.5 leave 0.25 remaining, so 0.75 is added
                        // after all other modifiers, whatever their Order.
                        diminishingRemain *= 1f - modifier.Value;
                        hasDiminishing = true;
                        break;
                }
            }

            if (hasDiminishing)
            {
                finalValue += 1f - diminishingRemain;
            }

            // 부동소수 오차가 누적되지 않도록 소수 4자리에서 반올림합니다.
            return (float)Math.Round(finalValue, 4);
        }
    }
}
