/*
 * Holds the recipes the character knows, as an enum list used at runtime plus a parallel string
 * list that is saved. CreateDefault and OnLoadGameData both call SetupRecipes; its Add calls skip
 * any recipe already present, so the default recipes are guaranteed without duplicates. PickFood
 * and PickElixir filter the known recipes by the requesting NPC, leave out the one to ignore and
 * pick one of the rest at random.
 */
using System.Collections.Generic;
using BeldeRen;

namespace ObmeRix.Data
{
    [System.Serializable]
    public class VCharacterRecipe
    {
        // <변수-선언>
        /// <summary>
        /// 내가 아는 조리법
        /// </summary>
        [System.NonSerialized]
        public List<RecipeNames> Recipes = new List<RecipeNames>();

        /// <summary>
        /// Add appends here each time it appends to Recipes, so both lists grow in the same order.
        /// </summary>
        public List<string> RecipesString = new List<string>();

        // <함수-초기화>
        public static VCharacterRecipe CreateDefault()
        {
            VCharacterRecipe element = new VCharacterRecipe();
            element.SetupRecipes();

            return element;
        }

        public void OnLoadGameData()
        {
            // Rebuilds Recipes from the saved strings before SetupRecipes runs, so Add's Contains
            // check sees the saved recipes and only adds defaults missing from the save.
            TSEnumEx.ConvertListTo(ref Recipes, RecipesString);

            SetupRecipes();
        }

        public void SetupRecipes()
        {
            Add(RecipeNames.MeatSkewer);
            Add(RecipeNames.SeafoodSkewer);
            Add(RecipeNames.BeastSteak);
            Add(RecipeNames.VegetableMilkSoup);
            Add(RecipeNames.MeatPie);
            Add(RecipeNames.ApplePie);

            Add(RecipeNames.AssortedSkewer);
            Add(RecipeNames.AdvancedBeastStake);
            Add(RecipeNames.AdvancedFishBake);
            Add(RecipeNames.FruitPie);

            Add(RecipeNames.ElixirOfWill);
            Add(RecipeNames.ElixirOfThrift);
            Add(RecipeNames.ElixirOfAbundance);
            Add(RecipeNames.ElixirOfArmor);
            Add(RecipeNames.ElixirOfBeast);
            Add(RecipeNames.ElixirOfMagic);
            Add(RecipeNames.ElixirOfOnslaught);
            Add(RecipeNames.ElixirOfVampire);
        }

        // <함수-설정/갱신>
        public FoodNames PickFood(NPCNames npcName, FoodNames ignoreFood)
        {
            // data의 recipe중 food를 모두 리스트에 넣기
            List<RecipeData> pickedList = new List<RecipeData>();
            // Every known recipe is looked up; entries whose data fails validation, whose Food
            // equals ignoreFood or whose NPC differs are left out of the pool.
            for (int i = 0; i < Recipes.Count; i++)
            {
                RecipeData data = JsonDataManager.FindRecipeDataClone(Recipes[i]);
                if (DataValidator.IsValid(data) && data.Food != ignoreFood && data.NPC == npcName)
                {
                    pickedList.Add(data);
                }
            }

            // 리스트 중 하나를 랜덤하게 선택
            int randCode = TSRandomEx.Range(0, pickedList.Count);

            // randCode indexes the filtered pool, not Recipes.
            return pickedList[randCode].Food;
        }

        public ElixirNames PickElixir(NPCNames npcName, ElixirNames ignoreElixir)
        {
            // data의 recipe중 elixir모두 리스트에 넣기
            List<RecipeData> pickedList = new List<RecipeData>();
            // Same filter as PickFood, but it compares and returns the recipe's Elixir field.
            for (int i = 0; i < Recipes.Count; i++)
            {
                RecipeData data = JsonDataManager.FindRecipeDataClone(Recipes[i]);
                if (DataValidator.IsValid(data) && data.Elixir != ignoreElixir && data.NPC == npcName)
                {
                    pickedList.Add(data);
                }
            }

            // 리스트 중 하나를 랜덤하게 선택
            int randCode = TSRandomEx.Range(0, pickedList.Count);

            return pickedList[randCode].Elixir;
        }


        /// <summary>
        /// 내가 알고 있는 조리법의 개수를 확인합니다.
        /// </summary>
        public int GetRecipeCount()
        {
            return Recipes.Count;
        }

        public bool Contains(RecipeNames recipeName)
        {
            // A list that fails validation counts as knowing nothing.
            return DataValidator.IsValid(Recipes) && Recipes.Contains(recipeName);
        }

        public void Add(RecipeNames recipeName)
        {
            // Duplicates are detected from Recipes only, and RecipesString is appended in step
            // with it.
            if (Recipes.Contains(recipeName) == false)
            {
                Recipes.Add(recipeName);
                RecipesString.Add(recipeName.ToString());
                Log.Info(LogTags.Food, $"조리법({StringGetter.GetString(recipeName)}, {recipeName})을 추가합니다.");
            }
        }
    }
}
