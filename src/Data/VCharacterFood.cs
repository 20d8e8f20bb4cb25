/*
 * Records the single most recent food the player ate, together with its price, its remaining stage
 * duration and the stat entries it put on the player. AddFood removes the previous food's stats,
 * builds a new record from FoodData and applies each stat, storing the applied entries for later
 * removal. RefreshDurationStage counts the duration down once per call and drops the record when
 * it reaches zero. AddEffects rebuilds the applied stats from current data for a stored food.
 */
using BeldeRen;

namespace ObmeRix.Data
{
    [System.Serializable]
    public class VCharacterFood
    {
        // <변수-선언>
        /// <summary>
        /// 최근에 먹은 요리
        /// </summary>
        public VEatingFood EatingFood;

        // <함수-초기화>
        public static VCharacterFood CreateDefault()
        {
            VCharacterFood element = new VCharacterFood();
            return element;
        }

        public void OnLoadGameData()
        {
            EatingFood?.OnLoadGameData();
        }

        // <함수-설정/갱신>
        public void AddFood(FoodData foodData, int price = 0)
        {
            // Only the stats come off here; the old record itself is overwritten below, and only
            // if foodData is valid.
            if (EatingFood != null)
            {
                RemoveFoodStats(EatingFood);
            }

            if (DataValidator.IsValid(foodData) == false)
            {
                return;
            }

            Log.Info(LogTags.Food, "섭취한 요리(" + StringGetter.GetString(foodData.Name) + ")를 등록합니다.");

            // 먹은 요리 설정
            EatingFood = new VEatingFood()
            {
                Name = foodData.Name,
                NameString = foodData.Name.ToString(),
                Price = price,
                DurationStage = foodData.DurationStage
            };

            // AddFoodStats appends into EatingFood.Stats, so the record has to exist first.
            AddFoodStats(foodData, EatingFood);

            GlobalEvent.Send(GlobalEventType.PLAYER_CHARACTER_EAT_FOOD);
        }

        // <함수-설정/갱신>
        private void AddFoodStats(FoodData foodData, VEatingFood eatingFood)
        {
            if (DataValidator.IsValid(foodData) == false)
            {
                return;
            }

            StatData stat;
            StatModifier modifier;

            for (int i = 0; i < foodData.Stats.Length; i++)
            {
                stat = JsonDataManager.FindStatDataClone(foodData.Stats[i]);
                modifier = new StatModifier(foodData.StatValues[i], stat.Mod);
                VStat eatingStat = new VStat()
                {
                    Name = foodData.Stats[i],
                    NameString = foodData.Stats[i].ToString()
                };

                eatingStat.AddModifier(modifier);
                eatingStat.AddStatToCharacter(Singleton<CharacterManager>.Instance.Player);

                eatingFood.Stats.Add(eatingStat);

                Log.Info(LogTags.Food, $"섭취한 요리({StringGetter.GetString(foodData.Name)})의 능력치({eatingStat.Name}, {modifier.GetValueString()})를 추가합니다.");
            }
        }

        // <함수-설정/갱신>
        private void RemoveFoodStats(VEatingFood eatingFood)
        {
            // Walks the stored VStat entries, so it takes off exactly what AddFoodStats added,
            // whatever the current data says.
            for (int i = 0; i < eatingFood.Stats.Count; i++)
            {
                eatingFood.Stats[i].RemoveStatToCharacter(Singleton<CharacterManager>.Instance.Player);

                Log.Info(LogTags.Food, $"섭취한 요리({StringGetter.GetString(eatingFood.Name)})의 능력치({eatingFood.Stats[i].Name})를 삭제합니다.");
            }
        }

        // <함수-초기화>
        public void Clear()
        {
            // Drops the record without touching the player's stats.
            EatingFood = null;
        }

        /// <summary>
        /// Re-applies the stored food's stats from current data. The new entries replace those in
        /// EatingFood.Stats, so the record holds what is on the player.
        /// </summary>
        public void AddEffects()
        {
            if (EatingFood != null)
            {
                FoodData dataEatedFood = JsonDataManager.FindFoodDataClone(EatingFood.Name);
                // If the data lookup fails, the stored stats are left unchanged and nothing is
                // applied.
                if (DataValidator.IsValid(dataEatedFood))
                {
                    EatingFood.Stats.Clear();
                    AddFoodStats(dataEatedFood, EatingFood);
                }
            }
        }

        /// <summary>
        /// Example: a food stored with DurationStage 2 goes to 1 on the first call; on the second
        /// it goes to 0 and is cleared in that same call. A record stored with 0 is cleared on the
        /// first call without decrementing. Clearing here does not call RemoveFoodStats.
        /// </summary>
        public void RefreshDurationStage()
        {
            if (EatingFood != null)
            {
                if (EatingFood.DurationStage > 0)
                {
                    // 스테이지가 지나갈 때마다 요리의 지속시간이 감소합니다. 
                    EatingFood.DurationStage = EatingFood.DurationStage - 1;
                    Log.Info(LogTags.Food, "지속 기간이 남은 요리(" + EatingFood.NameString + ")의 기간을 감소시킵니다. 남은 스테이지 수:" + EatingFood.DurationStage.ToSelectString());
                }

                if (EatingFood.DurationStage == 0)
                {
                    Log.Info(LogTags.Food, "지속 기간이 남지 않은 요리(" + EatingFood.NameString + ")의 효과를 삭제합니다.");
                    EatingFood = null;
                }
            }
        }

        /// <summary>
        /// 0 when nothing has been eaten.
        /// </summary>
        public int GetFoodPrice()
        {
            if (EatingFood != null)
            {
                return EatingFood.Price;
            }
            return 0;
        }

        public int GetDurationStage(FoodNames foodName)
        {
            if (EatingFood != null)
            {
                // Compares the stored name string with the enum's name, so asking about a
                // different food returns 0, the same as when no food is stored.
                if (EatingFood.NameString == foodName.ToString())
                {
                    return EatingFood.DurationStage;
                }
            }
            return 0;
        }
    }
}
