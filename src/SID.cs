/*
 * Value-type system identifier with an Unity-serialized numeric value, a runtime enabled flag, and
 * a shared static counter that Generate increments. Equality and hashing use only the number, so
 * two SIDs with equal values are equal whatever their enabled flags.
 */
using UnityEngine;

namespace ObmeRix
{
    /// <summary>
    /// 시스템 식별자
    /// </summary>
    [System.Serializable]
    public struct SID
    {
        /// <summary>
        /// Null holds value 0; since equality ignores _enabled, a SID made from the int 0 compares
        /// equal to Null.
        /// </summary>
        public static readonly SID Null = new SID(0, false);

        [SerializeField]
        private ulong _value;

        /// <summary>
        /// Without SerializeField, Unity does not serialize this private flag, so a deserialized
        /// SID starts with it false.
        /// </summary>
        private bool _enabled;

        /// <summary>
        /// Pre-incremented in Generate, so the first SID issued from the initial value is 2; after
        /// Clear the next one is 1.
        /// </summary>
        private static ulong IssuedValue = 1; // 0번은 Null

        private SID(ulong value, bool enabled)
        {
            _value = value;
            _enabled = enabled;
        }

        public static SID Generate()
        {
            return new SID(++IssuedValue, true);
        }

        public static void Clear()
        {
            IssuedValue = 0;
        }

        /// <summary>
        /// In an unchecked context, values above int.MaxValue wrap instead of throwing, unlike
        /// ToInt.
        /// </summary>
        public static explicit operator int(SID x)
        {
            return (int)x._value;
        }

        public static explicit operator ulong(SID x)
        {
            return x._value;
        }

        public static implicit operator SID(int x)
        {
            return new SID((ulong)x, true);
        }

        public static bool operator ==(SID a, SID b)
        {
            return a._value == b._value;
        }

        public static bool operator !=(SID a, SID b)
        {
            return !(a._value == b._value);
        }

        /// <summary>
        /// Unboxing null or a non-SID object throws, and the catch turns that into false.
        /// </summary>
        public override bool Equals(object o)
        {
            try
            {
                return (this == (SID)o);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Truncates the 64-bit value to 32 bits; equal SIDs still hash equally, which is all
        /// Dictionary needs.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)_value;
        }

        public int ToInt()
        {
            // Convert.ToInt32 throws OverflowException for values above int.MaxValue.
            return System.Convert.ToInt32(_value);
        }

        public override string ToString()
        {
            return _value.ToString();
        }

        /// <summary>
        /// Changes only the flag; equality and hashing are unaffected.
        /// </summary>
        public void SetEnabled(bool enabled)
        {
            _enabled = enabled;
        }
    }
}
