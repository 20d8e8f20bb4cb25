/*
 * Links a recipe name to a grade, an NPC, a food and an elixir. ParseData derives TID from Name,
 * so the key is valid only after parsing. Clone copies every field, and all of them are value
 * types.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using BeldeRen;

namespace ObmeRix.Data
{
    public class RecipeData : IData<int>
    {
        public int TID;

        public RecipeNames Name;

        public GradeNames Grade;

        public NPCNames NPC;

        public FoodNames Food;

        public ElixirNames Elixir;

        public int GetKey() => TID;

        public void ParseData()
        {
            TID = BitConvert.Enum32ToInt(Name);
        }

        public void OnLoadData()
        {
        }

        public RecipeData Clone()
        {
            return new RecipeData()
            {
                TID = TID,
                Name = Name,
                Grade = Grade,
                NPC = NPC,
                Food = Food,
                Elixir = Elixir,
            };
        }
    }
}
