/*
 * Saved record of an applied elixir. Name is not serialized; OnLoadGameData restores it from
 * NameString and forwards the load call to each stored stat. Stats holds the VStat entries applied
 * to the player, used later to remove or re-add them.
 */
using System.Collections.Generic;
using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// 캐릭터에게 적용된 비약 효과
    /// </summary>
    [System.Serializable]
    public class VEatingElixir
    {
        // <변수-선언>
        [System.NonSerialized]
        public ElixirNames Name;
        public string NameString;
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
