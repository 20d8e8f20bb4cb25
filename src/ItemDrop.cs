/*
 * Decides which kinds of drop to produce by asking a DropItemData, kind by kind, whether that kind
 * spawns. Both DetermineDropItems overloads check the kinds in the same fixed order: equipment,
 * potion, gold, magic stone, ruby key, recipe, boss core. The only difference is whether a
 * DropChanceCorrection or null is passed to DetermineSpawn. Results build up in a list held on the
 * instance, which each call clears before it starts.
 */
using System.Collections.Generic;
using BeldeRen;
using ObmeRix.Data;

namespace ObmeRix
{
    public class ItemDrop
    {
        public ItemDrop() { }
        /// <summary>
        /// The same list is reused across calls. It is cleared at the start of each
        /// DetermineDropItems call and copied out with ToArray, so an array already returned is not
        /// changed by later calls.
        /// </summary>
        private List<ItemDropTypes> _dropItems = new List<ItemDropTypes>();
        private DropItemData _dropData;

        /// <summary>
        /// 어떤 아이템을 드롭해야하는지 확인한후 리턴합니다
        /// </summary>
        public ItemDropTypes[] DetermineDropItems(DropItemData dropData)
        {
            _dropItems.Clear();
            _dropData = dropData;

            // Equipment is the only kind that can appear more than once. A spawn count of 3
            // registers Equip three times, and a count of 0 or less registers none.
            if (_dropData.DetermineSpawn(ItemDropTypes.Equip, null))
            {
                int itemCount2     = _dropData.GetEquipmentSpawnCount();
                for (int n = 0; n< itemCount2; ++n)
                {
                    Register(ItemDropTypes.Equip);
                }
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.Potion, null))
            {
                Register(ItemDropTypes.Potion);
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.Gold, null))
            {
                Register(ItemDropTypes.Gold);
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.MagicStone, null))
            {
                Register(ItemDropTypes.MagicStone);
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.RubyKey, null))
            {
                Register(ItemDropTypes.RubyKey);
            }
            // The && short-circuits, so TryDropableRecipe and its log line run only after the
            // recipe spawn roll succeeds.
            if (_dropData.DetermineSpawn(ItemDropTypes.Recipe, null) && TryDropableRecipe())
            {
                Register(ItemDropTypes.Recipe);
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.BossCore, null))
            {
                Register(ItemDropTypes.BossCore);
            }

            return _dropItems.ToArray();
        }

        /// <summary>
        /// 어떤 아이템을 드롭해야하는지 확인한후 리턴합니다
        /// </summary>
        public ItemDropTypes[] DetermineDropItems(DropItemData dropData, DropChanceCorrection dropChanceCorrection)
        {
            _dropItems.Clear();
            _dropData = dropData;

            if (_dropData.DetermineSpawn(ItemDropTypes.Equip, dropChanceCorrection))
            {
                int itemCount2     = _dropData.GetEquipmentSpawnCount();
                for (int n = 0; n< itemCount2; ++n)
                {
                    Register(ItemDropTypes.Equip);
                }
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.Potion, dropChanceCorrection))
            {
                Register(ItemDropTypes.Potion);
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.Gold, dropChanceCorrection))
            {
                Register(ItemDropTypes.Gold);
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.MagicStone, dropChanceCorrection))
            {
                Register(ItemDropTypes.MagicStone);
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.RubyKey, dropChanceCorrection))
            {
                Register(ItemDropTypes.RubyKey);
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.Recipe, dropChanceCorrection) && TryDropableRecipe())
            {
                Register(ItemDropTypes.Recipe);
            }
            if (_dropData.DetermineSpawn(ItemDropTypes.BossCore, dropChanceCorrection))
            {
                Register(ItemDropTypes.BossCore);
            }

            return _dropItems.ToArray();
        }

        private void Register(ItemDropTypes itemDropType)
        {
            _dropItems.Add(itemDropType);
            Log.Info(LogTags.ItemDrop, "드랍하는 아이템의 종류({0})를 등록합니다.", itemDropType);
        }

        /// <summary>
        /// Recipe drops are allowed while the selected character holds fewer recipes than the total
        /// food count. Example: 12 foods and 12 recipes block the drop, while 12 foods and 11
        /// recipes allow it.
        /// </summary>
        private bool TryDropableRecipe()
        {
            VCharacter character   = GameApp.GetSelectedCharacter();
            int        recipeCount = character.Recipe.GetRecipeCount();
            int        foodCount = JsonDataManager.GetAllFoodCount();
            if (foodCount > recipeCount)
            {
                return true;
            }

            else
            {
                Log.Info(LogTags.ItemDrop, "모든 메뉴얼을 모았습니다. 더이상 메뉴얼 아이템을 드롭할 수 없습니다.");
            }

            return false;
        }
    }
}
