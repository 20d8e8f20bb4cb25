/*
 * Holds a buff's level, duration and stack, with its name kept as both an enum and a string. The
 * constructor fills the string from the enum, and OnLoadGameData hands the string to ConvertTo on
 * Name after a load.
 */
using System;
using BeldeRen;

namespace ObmeRix.Data
{
    [Serializable]
    public class VBuff
    {
        public BuffNames Name;
        public string NameString;

        public int Level;
        public float Duration;
        public int Stack;

        public VBuff(BuffNames name, int level, float duration, int stack)
        {
            Name = name;
            NameString = name.ToString();

            Level = level;
            Duration = duration;
            Stack = stack;
        }

        public void OnLoadGameData()
        {
            Name.ConvertTo(NameString);
        }
    }
}
