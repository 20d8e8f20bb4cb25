/*
 * Spawns loot when the feedback plays. It takes a level from the owner or the current area, looks
 * up the drop table named by Name, and asks an ItemDrop which drop types to spawn. Each type
 * becomes gold, magic stone or equipment. A single type is spawned at once, while several are
 * spawned by a coroutine that waits DelayTime between them. The position, level and table are kept
 * in fields at play time so the spawn helpers, including those the coroutine runs later, read them
 * without parameters, and a new play overwrites them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ObmeRix.Data;
using ObmeRix.Resource;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Feedbacks
{
    public class TSDropItemFeedback : TSFeedback
    {
        /// <summary>
        /// Picks the drop table; while it is None, play logs an error and stops.
        /// </summary>
        public DropSpawnerNames Name;

        /// <summary>
        /// Text copy of Name, written by AutoSetting whenever Name is not None.
        /// </summary>
        public string NameString;

        /// <summary>
        /// Seconds the coroutine waits after each spawned type; e.g. three types at 0.02 spawn at
        /// roughly 0, 0.02 and 0.04 seconds.
        /// </summary>
        public float DelayTime = 0.02f;

        /// <summary>
        /// One instance reused across every play to pick the drop types from the table.
        /// </summary>
        private readonly ItemDrop _itemDrop = new ItemDrop();

        private Vector3 _feedbackPosition;

        /// <summary>
        /// Level used to look up currency amounts; a value of zero or less makes every spawn helper
        /// return without spawning.
        /// </summary>
        private int _level;

        /// <summary>
        /// Kept after play because SpawnDropEquipment later asks it for a grade.
        /// </summary>
        private Data.DropItemData _data;

        public override void AutoSetting()
        {
            if (Name != DropSpawnerNames.None)
            {
                NameString = Name.ToString();
            }
        }

        private void OnValidate()
        {
            Name.ConvertTo(NameString);
        }

        protected override void CustomPlayFeedback(Vector3 feedbackPosition, int index, float feedbacksIntensity = 1)
        {
            if (Name == DropSpawnerNames.None)
            {
                Log.Error("드랍 오브젝트 스포너의 이름이 설정되지 않았습니다. ", this.GetHierarchyName());
                return;
            }

            // When UsingFeedbackPosition is set, the base class's position field is used instead
            // of the position passed in.
            _feedbackPosition = UsingFeedbackPosition ? position : feedbackPosition;
            _level = GetItemLevel();
            _data = JsonDataManager.FindItemDropDataClone(Name);

            if (_data.IsValid() == false)
            {
                return;
            }

            // A null result drops nothing, and an empty array passes both length checks below
            // without spawning anything.
            var addTypes = _itemDrop.DetermineDropItems(_data);
            if (addTypes == null)
            {
                return;
            }

            if (addTypes.Length == 1)
            {
                DropTypeItem(addTypes[0]);
                return;
            }

            if (addTypes.Length > 1)
            {
                StartXCoroutine(ProcessDropAllItem(addTypes));
            }
        }

        private int GetItemLevel()
        {
            if (Owner != null)
            {
                return Owner.Level;
            }

            return GetTreasureClass();
        }

        /// <summary>
        /// Fallback when there is no owner: the treasure class of the area the selected profile is
        /// in, or 1 when there is no profile or the area is not found, so the level stays above
        /// zero.
        /// </summary>
        private int GetTreasureClass()
        {
            Data.Game.VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                AreaAsset findArea = ScriptableDataManager.FindArea(profile.Stage.CurrentAreaName);
                if (findArea != null)
                {
                    return findArea.Data.TreasureClass;
                }
            }

            return 1;
        }

        private IEnumerator ProcessDropAllItem(ItemDropTypes[] types)
        {
            var wait = new WaitForSeconds(DelayTime);

            for (var i = 0; i < types.Length; i++)
            {
                DropTypeItem(types[i]);
                yield return wait;
            }
        }

        /// <summary>
        /// Weapon, Armor and Accessory share one equipment path; any other type is ignored.
        /// </summary>
        private void DropTypeItem(ItemDropTypes type)
        {
            switch (type)
            {
                case ItemDropTypes.Gold:
                    SpawnDropGold();
                    break;

                case ItemDropTypes.MagicStone:
                    SpawnDropMagicStone();
                    break;

                case ItemDropTypes.Weapon:
                case ItemDropTypes.Armor:
                case ItemDropTypes.Accessory:
                    SpawnDropEquipment();
                    break;

                default:
                    break;
            }
        }

        private void SpawnDropGold()
        {
            if (_level <= 0)
            {
                return;
            }

            DropCurrencyData dropCurrencyData = JsonDataManager.FindDropCurrencyDataClone(_level);
            if (dropCurrencyData.IsValid() == false)
            {
                return;
            }

            // The upper bound is passed as Max + 1, as for an exclusive integer range, so that
            // MaxGold itself can be rolled.
            int goldAmount = TSRandomEx.Range(dropCurrencyData.MinGold, dropCurrencyData.MaxGold + 1);

            PlayerCharacter player = Singleton<CharacterManager>.Instance.Player;
            if (player != null)
            {
                float goldDropChance = player.Stat.FindValue(StatNames.GoldDropChance);
                // The player's GoldDropChance stat scales the roll; e.g. 15 gold with a stat of
                // 1.5 gives 22.5, floored to 22, and a stat of 0 gives 0.
                goldAmount = Mathf.FloorToInt(goldAmount * goldDropChance);
            }

            ResourcesManager.SpawnDropCurrency(CurrencyNames.Gold, goldAmount, 3, _feedbackPosition);
        }

        private void SpawnDropMagicStone()
        {
            if (_level <= 0)
            {
                return;
            }

            DropCurrencyData dropCurrencyData = JsonDataManager.FindDropCurrencyDataClone(_level);
            if (dropCurrencyData.IsValid() == false)
            {
                return;
            }

            int amount = TSRandomEx.Range(dropCurrencyData.MinMagicStone, dropCurrencyData.MaxMagicStone + 1);

            ResourcesManager.SpawnDropCurrency(CurrencyNames.MagicStone, amount, 3, _feedbackPosition);
        }

        /// <summary>
        /// The candidates are all unblocked items, the grade is rolled from the stored table, and
        /// one item that lists that grade is picked at random.
        /// </summary>
        private void SpawnDropEquipment()
        {
            if (_level <= 0)
            {
                return;
            }

            ItemNames[] itemNames = GetInitableItems();
            GradeNames gradeName = _data.DetermineGrade();
            ItemNames itemName = PickEquipItemDropChance(itemNames, gradeName);

            if (ResourcesManager.CanDropItem(itemName))
            {
                // The equipment level comes from the selected profile's difficulty, not from
                // _level.
                int itemLevel = GameApp.GetSelectedProfile().GetItemLevelByCurrentDifficulty();
                Data.Game.VEquipment equipment = Data.Game.VItemGenerator.CreateEquipment(itemName, itemLevel, gradeName);
                ResourcesManager.SpawnDropEquipment(equipment, _feedbackPosition);
            }
        }

        /// <summary>
        /// Starts at index 1, so the first enum value is never a candidate.
        /// </summary>
        private ItemNames[] GetInitableItems()
        {
            var result = new List<ItemNames>();

            ItemNames[] itemNames = TSEnumEx.GetValues<ItemNames>(false);
            for (int i = 1; i < itemNames.Length; i++)
            {
                ItemData itemData = JsonDataManager.FindItemDataClone(itemNames[i]);
                if (itemData.IsBlock == false)
                {
                    result.Add(itemNames[i]);
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Shuffles a copy of the list and returns the first item whose Grades contain the grade;
        /// returns None when the list is empty or no item matches.
        /// </summary>
        private ItemNames PickEquipItemDropChance(ItemNames[] items, GradeNames gradeName)
        {
            var result = items.ToList();
            Shuffle(result);

            if (0 < result.Count)
            {
                for (int i = 0; i < result.Count; i++)
                {
                    if (GradesInItem(result[i], gradeName))
                    {
                        return result[i];
                    }

                    if (i == result.Count - 1)
                    {
                        break;
                    }
                }
            }

            return ItemNames.None;
        }

        public bool GradesInItem(ItemNames itemName, GradeNames gradeName)
        {
            ItemData itemData = JsonDataManager.FindItemDataClone(itemName);
            if (itemData.IsValid())
            {
                for (int i = 0; i < itemData.Grades.Length; i++)
                {
                    if (itemData.Grades[i] == gradeName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        /// <summary>
        /// Shuffles in place from the end: each slot is swapped with a random slot from 0 up to
        /// itself; e.g. with four items, slot 3 swaps with 0..3, then slot 2 with 0..2, then slot 1
        /// with 0..1.
        /// </summary>
        private void Shuffle(List<ItemNames> list)
        {
            var index = list.Count;
            while (index > 1)
            {
                index--;
                var randomIndex = TSRandomEx.Range(0, index + 1);
                var item = list[randomIndex];
                list[randomIndex] = list[index];
                list[index] = item;
            }
        }
    }
}
