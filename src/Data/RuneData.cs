/*
 * Holds one rune's index, difficulty, dropping character and block flag, and ParseData sets its
 * key from the rune name. Clone copies every field into a new row.
 */
using System;

namespace ObmeRix.Data
{
    [Serializable]
    public class RuneData : IData<int>
    {
        public int             TID;
        public RuneNames          Name;
        public int             Index;
        public DifficultyLevels Difficulty;
        public CharacterNames DropCharacter;
        public bool            IsBlock; //원작에 없는 아템이면 false 입력


        public int GetKey()
        {
            return TID;
        }

        public void ParseData()
        {
            // Any TID in the row is replaced by the name's integer value, so rows with the same
            // Name share a key.
            TID = BitConvert.Enum32ToInt<RuneNames>(Name);
        }

        public void OnLoadData()
        {

        }

        public RuneData Clone()
        {
            var clone = new RuneData
            {
                TID = TID,
                Name = Name,
                Index = Index,
                Difficulty = Difficulty,
                DropCharacter = DropCharacter,
                IsBlock = IsBlock,
            };

            return clone;
        }
    }
}
