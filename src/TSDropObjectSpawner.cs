/*
 * Spawns world drops around its position for a monster or a fixed placement. StartDrop runs two
 * independent paths. The table path looks up drop data by Name, has ItemDrop roll a list of drop
 * types with Correction applied, and spawns one object per type in a coroutine. The custom path
 * spawns explicitly named items. Shared state must be prepared first. SetLevel supplies
 * DropItemLevel, which currency and consumable drops refuse when it is 0. RefreshItemList fills
 * the recipe and consumable decks, which each enable clears. DropData, set by the table path,
 * supplies the currency multipliers.
 */
using System.Collections;
using System.Collections.Generic;
using BeldeRen;
using UnityEngine;

namespace ObmeRix
{
    //================================================
    /// <summary>
    /// 드랍 오브젝트 생성기
    /// </summary>
    public class TSDropObjectSpawner : BeldeRen.XBehaviour
    {
        /// <summary>
        /// Key for the drop-table lookup; None skips the table path. AutoSetting may replace it
        /// with EliteMonster.
        /// </summary>
        public DropSpawnerNames Name;
        public string NameString;
        /// <summary>
        /// Seconds waited once before the first spawn in both coroutines; 0 or less skips the wait.
        /// </summary>
        public float SpawnDelayTime;
        /// <summary>
        /// Seconds between spawns; at 0 or less the coroutines yield null, which makes Unity resume
        /// next frame, so three drops land on three consecutive frames.
        /// </summary>
        public float SpawnIntervalTime;

        public bool DropItemOnStart = false; // 시작시 드랍
        public ItemNames DropItemName = ItemNames.None; // 드랍할 아이템의 이름이 지정되어 있지 않다면, 미리 정해진 확률에 의해 아이템을 선정합니다.
        /// <summary>
        /// Spawned in order by the custom path, before DropItemName.
        /// </summary>
        public ItemNames[] DropItemNames;

        public Data.DropChanceCorrection Correction = new Data.DropChanceCorrection();  // 드랍 아이템 종류별 드랍 확률을 보정합니다.
        /// <summary>
        /// These containers are created in Awake, and Clear, RefreshItemList and StartDropItems
        /// assume they exist.
        /// </summary>
        private ItemDrop _itemDrop = null;
        private List<Data.ItemDropTypes> _typeList = null;
        private BeldeRen.Deck<ItemNames> _consumableDeck = null;
        private BeldeRen.Deck<RecipeNames> _recipeDeck = null;
        public CharacterNames MonsterName { get; set; }
        /** 드랍시 나누어지는 재화의 개수 */
        public int DivideCurrency = 3;
        /// <summary>
        /// Holds the first boss core spawned, so later BossCore entries from this spawner spawn
        /// nothing.
        /// </summary>
        private BossCore _bossCore = null;

        /// <summary>
        /// Assigned by StartDropItems even when invalid; GetCurrencyAmount reads its gold and
        /// magic-stone multipliers.
        /// </summary>
        private Data.DropItemData DropData { get; set; }
        /// <summary>
        /// Stays 0 until SetLevel runs, and GetCurrencyAmount and SpawnDropConsumable refuse to
        /// spawn at 0.
        /// </summary>
        private int DropItemLevel { get; set; }
        /// <summary>
        /// Added to the gold multiplier and handed to the boss core.
        /// </summary>
        public float TargetGoldChance { get; private set; }

        /** 심화 모드에 따라 재화 채집량 증가. */
        public bool IsAdvanced { get; set; }

        /// <summary>
        /// Fetched from GameApp on every access rather than cached.
        /// </summary>
        protected Data.Game.VProfile ProfileInfo
        {
            get { return GameApp.GetSelectedProfile(); }
        }

        /// <summary>
        /// Syncs NameString with Name, then forces the elite table when the parent character's data
        /// grade is Elite, regardless of the name set before.
        /// </summary>
        public override void AutoSetting()
        {
            if (this.Name != DropSpawnerNames.None)
            {
                this.NameString = Name.ToString();
            }

            TSCharacter parentCharacter = this.FindFirstParentComponent<TSCharacter>();
            if (parentCharacter != null)
            {
                var characterData = Data.JsonDataManager.FindCharacterDataClone(parentCharacter.Name);
                // The character data's validity is not checked here, unlike the checkers that
                // return false for invalid data.
                if (characterData.Grade == MonsterGrades.Elite)
                {
                    this.Name = DropSpawnerNames.EliteMonster;
                    this.NameString = Name.ToString();
                }
            }
        }

        public override void AutoNaming()
        {
        }

        private void OnValidate()
        {
            // DropSpawnerNames
            this.Name.ConvertTo(this.NameString);

            // At most one message is logged: GradeCorrects is examined only when DropCorrects is
            // null or empty.
            if (Correction != null)
            {
                if (Correction.DropCorrects != null && Correction.DropCorrects.Length > 0)
                {
                    Log.Info("드랍 오브젝트 스포너에 추가적인 확률을 적용합니다.");
                }
                else if (Correction.GradeCorrects != null && Correction.GradeCorrects.Length > 0)
                {
                    Log.Info("드랍 오브젝트 스포너에 추가적인 확률을 적용합니다.");
                }
            }
        }

        protected void Awake()
        {
            _itemDrop = new ItemDrop();
            _typeList = new List<Data.ItemDropTypes>();
            _consumableDeck = new BeldeRen.Deck<ItemNames>();
            _recipeDeck = new BeldeRen.Deck<RecipeNames>();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Drops immediately on start; SetLevel must have run earlier, or currency and
            // consumables are refused.
            if (DropItemOnStart)
            {
                StartDrop();
            }
        }

        protected override void OnEnabled()
        {
            base.OnEnabled();

            // Empties the decks on every enable, so RefreshItemList must run after enabling before
            // recipes can drop.
            Clear();
        }

        public void SetLevel()
        {
            DropItemLevel = ProfileInfo.GetItemLevelByCurrentDifficulty();
            Log.Info(LogTags.ItemDrop, "드랍 오브젝트 생성기의 레벨({0})을 설정합니다. Path: {1}", DropItemLevel.ToSelectString(), this.GetHierarchyPath());
        }

        public void SetTargetGoldDropChance(float targetGoldChance)
        {
            TargetGoldChance = targetGoldChance;
        }

        private void Clear()
        {
            _consumableDeck.Clear();
            _recipeDeck.Clear();
        }

        public void StartDrop()
        {
            // The cheat blocks both the table path and the custom path.
            if (Singleton<Setting.GameSetting>.Instance.Cheat.DontDropItem)
            {
                Log.Info(LogTags.ItemDrop, "게임 치트를 통해 드랍 아이템을 생성하지 않습니다.");
                return;
            }
            // Both coroutines are started back to back, so neither path waits for the other; both
            // apply SpawnDelayTime from the same moment.
            StartDropItems();
            StartCustomDropItems();
        }

        private void StartCustomDropItems()
        {
            // 이름이 지정된 아이템을 생성
            if (DataValidator.IsValidArray(DropItemNames) || DropItemName != ItemNames.None)
            {
                StartXCoroutine(ProcessCustomDropItems(DropItemNames));
            }
        }

        private IEnumerator ProcessCustomDropItems(ItemNames[] itemNames)
        {
            // Example: names [A, B], DropItemName C, delay 1, interval 0.5 gives wait 1 s, A, wait
            // 0.5 s, B, wait 0.5 s, then C with no extra wait.
            if (SpawnDelayTime > 0)
            {
                yield return new WaitForSeconds(SpawnDelayTime);
            }

            WaitForSeconds waitInterval = (SpawnIntervalTime > 0)
                ? new WaitForSeconds(SpawnIntervalTime)
                : null;

            if (DataValidator.IsValidArray(itemNames))
            {
                for (int i = 0; i < itemNames.Length; ++i)
                {
                    SpawnCustomDropItem(itemNames[i]);
                    yield return waitInterval;
                }
            }
            // Called even when DropItemName is None; whether anything spawns then depends on the
            // item lookup's validity check.
            SpawnCustomDropItem(DropItemName);
        }

        private void SpawnCustomDropItem(ItemNames itemName)
        {
            // Items with no valid data are skipped without any log.
            var jsonData = Data.JsonDataManager.FindItemDataClone(itemName);
            if (jsonData.IsValid())
            {
                switch (jsonData.Type)
                {
                    case ItemTypes.Equipment:
                        if (Resource.ResourcesManager.CanDropItem(itemName))
                        {
                            // Fixed items always drop at Normal grade and at the spawner's level.
                            var item = Data.Game.VItemGenerator.CreateEquipment(itemName, DropItemLevel, GradeNames.Normal);
                            Resource.ResourcesManager.SpawnDropEquipment(item, position);
                        }
                        break;
                    case ItemTypes.Consumable:
                        SpawnDropConsumable(itemName);
                        break;
                    case ItemTypes.Potion:
                        // The named potion is not used; a potion is spawned from position alone.
                        SpawnDropPotion();
                        break;
                    default:
                        Log.Error("아이템({0})의 드랍할 수 없습니다. 드랍할 수 있는 종류({1})가 아닙니다. Path: {2}", itemName.ToLogString(), jsonData.Type.ToLogString(), this.GetHierarchyPath());
                        // Returning skips the success log, which the three handled types reach
                        // even when the equipment's CanDropItem check fails.
                        return;
                }
                Log.Info(LogTags.ItemDrop, "미리 선정해둔 아이템({0}, {1})을 드랍합니다. Path: {2}", itemName.ToLogString(), jsonData.Type.ToLogString(), this.GetHierarchyPath());
            }
        }

        public void RefreshItemList()
        {
            _consumableDeck.Clear();
            _recipeDeck.Clear();

            // Decks are replaced, not appended, so repeated calls do not duplicate entries.
            _consumableDeck.AddRange(ItemCreateHandler.GetUnlockItems(ItemTypes.Consumable));
            _recipeDeck.AddRange(ItemCreateHandler.GetDonHaveRecipes());
        }

        private void StartDropItems()
        {
            // Cleared on each call so a second StartDrop does not replay earlier rolls.
            _typeList.Clear();

            if (Name != DropSpawnerNames.None)
            {
                DropData = Data.JsonDataManager.FindItemDropDataClone(Name);
                if (DropData.IsValid())
                {
                    // The roll happens once per call; Correction can change the odds of each drop
                    // type.
                    Data.ItemDropTypes[] dropTypes = _itemDrop.DetermineDropItems(DropData, Correction);
                    _typeList.AddRange(dropTypes);
                }
                else
                {
                    Log.Error("아이템 드랍 데이터를 찾을 수 없습니다. {0}", Name);
                }
            }

            // An empty list means either no Name or invalid drop data; only a warning is logged
            // and no coroutine starts.
            if (_typeList.Count > 0)
            {
                StartXCoroutine(ProcessDropAllItems());
            }
            else
            {
                Log.Warning(LogTags.ItemDrop, "드랍할 수 있는 아이템 종류가 설정되지 않았습니다. {0}", Name);
            }
        }

        private IEnumerator ProcessDropAllItems()
        {
            if (SpawnDelayTime > 0)
            {
                yield return new WaitForSeconds(SpawnDelayTime);
            }

            WaitForSeconds waitInterval = (SpawnIntervalTime > 0)
                ? new WaitForSeconds(SpawnIntervalTime)
                : null;

            // Reads the shared _typeList by index on each step rather than a copy.
            for (int i = 0; i < _typeList.Count; i++)
            {
                Data.ItemDropTypes type = _typeList[i];

                SpawnDropObjectByType(type);
                yield return waitInterval;
            }
        }

        private void SpawnDropObjectByType(Data.ItemDropTypes dropType)
        {
            switch (dropType)
            {
                // The four equipment kinds differ only in the slot filter built by
                // ConvertToEquipSlotType.
                case Data.ItemDropTypes.Equip:
                case Data.ItemDropTypes.Weapon:
                case Data.ItemDropTypes.Armor:
                case Data.ItemDropTypes.Accessory:
                    SpawnDropEquipment(dropType);
                    break;
                case Data.ItemDropTypes.Gold:
                case Data.ItemDropTypes.MagicStone:
                case Data.ItemDropTypes.RubyKey:
                    SpawnDropCurrency(dropType);
                    break;
                case Data.ItemDropTypes.Potion:
                    SpawnDropPotion();
                    break;
                case Data.ItemDropTypes.Relic:
                    SpawnDropRelic();
                    break;
                case Data.ItemDropTypes.Rune:
                    SpawnDropRune();
                    break;
                case Data.ItemDropTypes.BossCore:
                    // Only one boss core per spawner instance.
                    if (_bossCore == null)
                    {
                        _bossCore = Resource.ResourcesManager.SpawnBossCore(this.MonsterName, this.DropItemLevel, this.TargetGoldChance, position);
                    }
                    break;
                case Data.ItemDropTypes.Recipe:
                    SpawnDropRecipe();
                    break;
                default:
                    Log.Warning(LogTags.ItemDrop, "드랍할 수 있는 아이템 종류가 설정되지 않았습니다. {0}, {1}", Name, dropType);
                    break;
            }
        }

        private void SpawnDropCurrency(Data.ItemDropTypes itemDropType)
        {
            CurrencyNames currencyName = CurrencyNames.None;
            // Maps the drop type to a currency by enum name: ItemDropTypes.Gold becomes the text
            // "Gold" and then CurrencyNames.Gold, so the two enums' names must match.
            if (!currencyName.ConvertTo(itemDropType.ToString()))
            {
                Log.Warning(LogTags.ItemDrop, "드랍하는 재화의 이름을 찾을 수 없습니다. {0}", itemDropType);
                return;
            }

            int dropCurrencyAmount = GetCurrencyAmount(currencyName);
            // An amount of 0, from a missing level, invalid data or an unhandled currency, spawns
            // nothing.
            if (dropCurrencyAmount > 0)
            {
                Resource.ResourcesManager.SpawnDropCurrency(currencyName, dropCurrencyAmount, DivideCurrency, position);
            }
        }

        private int GetCurrencyAmount(CurrencyNames currencyName)
        {
            if (DropItemLevel <= 0)
            {
                Log.Warning(LogTags.ItemDrop, "{0}, 레벨이 설정되어있지 않아 드랍오브젝트를 생성할 수 없습니다. ", this.GetHierarchyPath());
                return 0;
            }

            // Currency ranges are keyed by the spawner's item level.
            Data.DropCurrencyData currencyData = Data.JsonDataManager.FindDropCurrencyDataClone(DropItemLevel);
            if (!currencyData.IsValid())
            {
                Log.Warning(LogTags.ItemDrop, "드랍하는 재화 데이터가 올바르지 않습니다. 레벨: {0}", DropItemLevel);
                return 0;
            }

            int minMaxValue = 0;
            int result = 0;
            float currencyCorrection = 1.0f;
            switch (currencyName)
            {
                case CurrencyNames.Gold:
                    {
                        // Example: a roll of 100, GoldMultiplier 1.0, TargetGoldChance 0.2 and the
                        // player's GoldDropChance 0.1 give a correction of 1.3, so RoundToInt(130)
                        // = 130, or 260 when IsAdvanced.
                        minMaxValue = TSRandomEx.Range(currencyData.MinGold, currencyData.MaxGold + 1);
                        currencyCorrection = DropData.GoldMultiplier + TargetGoldChance;
                        var player = CharacterManager.Instance.Player;
                        // Without a player, gold uses only the table multiplier plus
                        // TargetGoldChance.
                        if (player != null)
                        {
                            currencyCorrection += player.Stat.FindValue(StatNames.GoldDropChance);
                        }

                        result = Mathf.RoundToInt(minMaxValue * currencyCorrection);
                    }
                    break;
                case CurrencyNames.MagicStone:
                    {
                        minMaxValue = TSRandomEx.Range(currencyData.MinMagicStone, currencyData.MaxMagicStone + 1);
                        // Magic stone ignores TargetGoldChance and player stats and uses only the
                        // table multiplier.
                        currencyCorrection = DropData.MagicStoneMultiplier;
                        result = Mathf.RoundToInt(minMaxValue * currencyCorrection);
                    }
                    break;
                case CurrencyNames.RubyKey:
                    {
                        // A ruby key is always a single unit and ignores the multipliers.
                        minMaxValue = 1;
                        DivideCurrency = 1; // 루비키 분할하지 않고 생성하도록 합니다.
                        result = minMaxValue;
                    }
                    break;
            }

            // The advanced log prints correction + 1 as the rate, while the amount itself is
            // doubled.
            if (IsAdvanced)
            {
                result *= 2;
                IsAdvanced = false;
                Log.Info(LogTags.ItemDrop, "드랍하는 재화({0})의 양을 계산합니다. {1} * {2} = {3}", currencyName,
                    minMaxValue, (currencyCorrection + 1f).GetPercentString(), result);
            }
            else
            {
                Log.Info(LogTags.ItemDrop, "드랍하는 재화({0})의 양을 계산합니다. {1} * {2} = {3}", currencyName,
                    minMaxValue, currencyCorrection.GetPercentString(), result);
            }

            return result;
        }

        private void SpawnDropEquipment(Data.ItemDropTypes itemDropType)
        {
            // 아이템의 레벨 선정
            int itemLevel = Data.Game.VItemGenerator.PickItemLevelInRange(DropItemLevel);
            // 아이템 등급 선정
            GradeNames grade = Data.Game.VItemGenerator.PickGrade(Name);
            // 선정된 장비의 종류 필터 만들기
            EquipmentSlotTypes[] slotTypes = ConvertToEquipSlotType(itemDropType);
            // 장비 선정
            ItemNames itemName = Data.Game.VItemGenerator.PickEquipment(grade, itemLevel, slotTypes);

            // A failed check, such as when nothing matched the filter, logs a warning and spawns
            // nothing.
            if (Resource.ResourcesManager.CanDropItem(itemName))
            {
                var item = Data.Game.VItemGenerator.CreateEquipment(itemName, itemLevel, grade);
                Resource.ResourcesManager.SpawnDropEquipment(item, position);
            }
            else
            {
                Log.Warning(LogTags.ItemDrop, "드랍하는 아이템을 선정할 수 없습니다. 등급: {0},이름 :{1}",
                    grade.ToColorGradeString(grade.ToString()), itemName.ToLogString());
            }
        }

        /// <summary>
        /// Equip allows all ten slots, and the other three kinds allow subsets of them. Any other
        /// drop type returns null, but SpawnDropObjectByType calls this only for the four equipment
        /// kinds.
        /// </summary>
        private static EquipmentSlotTypes[] ConvertToEquipSlotType(Data.ItemDropTypes dropType)
        {
            switch (dropType)
            {
                case Data.ItemDropTypes.Equip:
                    return new EquipmentSlotTypes[]
                    {
                        EquipmentSlotTypes.Weapons, EquipmentSlotTypes.OffHand,
                        EquipmentSlotTypes.Armor, EquipmentSlotTypes.Helmet, EquipmentSlotTypes.Boots, EquipmentSlotTypes.Belt, EquipmentSlotTypes.Gloves,
                        EquipmentSlotTypes.Ring1, EquipmentSlotTypes.Ring2, EquipmentSlotTypes.Amulet
                    };
                case Data.ItemDropTypes.Weapon:
                    return new EquipmentSlotTypes[] { EquipmentSlotTypes.Weapons, EquipmentSlotTypes.OffHand };
                case Data.ItemDropTypes.Armor:
                    return new EquipmentSlotTypes[]
                    {
                        EquipmentSlotTypes.Armor, EquipmentSlotTypes.Helmet, EquipmentSlotTypes.Boots, EquipmentSlotTypes.Belt, EquipmentSlotTypes.Gloves
                    };
                case Data.ItemDropTypes.Accessory:
                    return new EquipmentSlotTypes[] { EquipmentSlotTypes.Ring1, EquipmentSlotTypes.Ring2, EquipmentSlotTypes.Amulet };
            }
            return null;
        }

        private void SpawnDropRelic()
        {
            // 유물을 선정
            RelicNames itemName = Data.Game.VItemGenerator.PickRelicItem(this.Name, DropItemLevel, false);
            // None means the generator found no relic, so nothing spawns.
            if (itemName != RelicNames.None)
            {
                Resource.ResourcesManager.SpawnDropRelic(itemName, position);
            }
        }

        private void SpawnDropRune()
        {
            // A fresh deck is built on every call from the monster's rune list for the current
            // difficulty.
            var runeDeck = new BeldeRen.Deck<RuneNames>();

            RuneNames[] dataList = Data.JsonDataManager.GetRuneNames(MonsterName, ProfileInfo.Difficulty);

            runeDeck.AddRange(dataList);  // 특정 몬스터가 드랍할 수 있는 모든 종류의 이름

            // 소유한 룬 중복 체크
            for (int i = runeDeck.Count - 1; i >= 0; i--)
            {
                if (ProfileInfo.Rune.Contains(runeDeck.Get(i)))
                {
                    runeDeck.RemoveAt(i);
                    continue;
                }
            }

            // When the player owns every candidate rune, only a warning is logged.
            if (runeDeck.Count > 0)
            {
                Resource.ResourcesManager.SpawnDropRune(runeDeck.Pick(), position);
                return;
            }

            Log.Warning(LogTags.ItemDrop, "획득할 수 있는 룬이 없습니다. 드랍 룬 오브젝트를 생성할 수 없습니다. " + this.GetHierarchyPath());
        }

        private void SpawnDropRecipe()
        {
            // An empty deck, for example when RefreshItemList has not run since the last enable,
            // silently drops no recipe.
            if (_recipeDeck.Count == 0)
            {
                return;
            }

            // Shuffling and then reading index 0 gives a random recipe from the deck.
            _recipeDeck.Shuffle();
            Resource.ResourcesManager.SpawnDropRecipe(_recipeDeck.Get(0), position);
        }

        public void SpawnDropConsumable(ItemNames itemName)
        {
            // Public entry that still requires SetLevel to have run.
            if (DropItemLevel > 0)
            {
                // 소모가능한 아이템 중 얻을 수 있는 아이템을 선정
                if (Resource.ResourcesManager.CanDropItem(itemName))
                {
                    Resource.ResourcesManager.SpawnDropConsumable(itemName, position);
                }
                else
                {
                    Log.Warning(LogTags.ItemDrop, "드랍하는 아이템을 선정할 수 없습니다.");
                }
            }
            else
            {
                Log.Warning(LogTags.ItemDrop, "{0}, 레벨이 설정되어있지 않아 드랍오브젝트를 생성할 수 없습니다. ", this.GetHierarchyPath());
            }
        }

        private void SpawnDropPotion()
        {
            // Which potion appears is decided by ResourcesManager, not by this spawner.
            Resource.ResourcesManager.SpawnDropPotion(position);
        }
    }
}
