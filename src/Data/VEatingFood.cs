/*
 * Saved record of an applied food. The enum Name is rebuilt from NameString on load, and each
 * stored VStat receives its own load call. DurationStage counts the remaining stages, and Stats
 * holds the entries applied to the player.
 */
using System.Collections.Generic;
using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// 캐릭터에게 적용된 요리 효과
    /// </summary>
    [System.Serializable]
    public class VEatingFood
    {
        // <변수-선언>
        [System.NonSerialized]
        public FoodNames Name;
        public string NameString;
        public int DurationStage;
        public int Price;

        public void OnLoadGameData()
        {
            TSEnumEx.ConvertTo(ref Name, NameString, false);

            if (DataValidator.IsValid(Stats))
            {
                for (int i = 0; i < Stats.Count; i++)
                {
                    Stats[i].OnLoadGameData();
                }
            }
        }

        public List<VStat> Stats = new List<VStat>();
    }
}
