/*
 * Runs the reward sequence for the owning boss when the timeline set in TimelineName completes.
 * The TIMELINE_COMPLETED handler spawns a slain message. The callback given to that spawn records
 * and shows at most one rune the profile lacks for the boss and difficulty. The callback given to
 * the rune message, or a direct call when no rune is new, rolls a legendary equipment tier and
 * item. That item then goes into the inventory or onto the ground. Each step is started by the
 * callback handed to the previous spawn, so the steps run in that order.
 */
namespace ObmeRix
{
    using ObmeRix.Data;
    using ObmeRix.Data.Game;
    using ObmeRix.Resource;
    using ObmeRix.UserInterface;
    using BeldeRen;
    using UnityEngine.Events;

    public class BossCharacterMessage : XBehaviour
    {
        public BossCharacter Owner;

        /// <summary>
        /// AutoSetting writes TimelineNameString from the enum, and OnValidate passes the string to
        /// ConvertTo to set the enum back, so the two fields are meant to stay paired in the
        /// editor.
        /// </summary>
        public TimeLineNames TimelineName;
        public string TimelineNameString;

        public override void AutoGetComponents()
        {
            this.Owner = this.FindFirstParentComponent<BossCharacter>();
        }

        public override void AutoSetting()
        {
            this.TimelineNameString = this.TimelineName.ToString();
        }

        private void OnValidate()
        {
            this.ConvertTo(ref this.TimelineName, this.TimelineNameString);
        }

        protected override void RegisterGlobalEvent()
        {
            base.RegisterGlobalEvent();

            // An instance with TimelineName None never registers and so never reacts to any
            // timeline; UnregisterGlobalEvent uses the same guard, so the pair matches as long as
            // TimelineName is not changed while registered.
            if (this.TimelineName != TimeLineNames.None)
            {
                GlobalEvent<TimeLineNames>.Register(GlobalEventType.TIMELINE_COMPLETED, this.OnCompleteTimeline);
            }
        }

        protected override void UnregisterGlobalEvent()
        {
            base.UnregisterGlobalEvent();

            if (this.TimelineName != TimeLineNames.None)
            {
                GlobalEvent<TimeLineNames>.Unregister(GlobalEventType.TIMELINE_COMPLETED, this.OnCompleteTimeline);
            }
        }

        private void OnCompleteTimeline(TimeLineNames timeLineName)
        {
            // Every registered instance receives every completed timeline, so only the one
            // matching this instance's TimelineName continues.
            if (timeLineName != this.TimelineName)
            {
                return;
            }
            Log.Info("보스 처치 타임라인이 종료되었습니다. 처치 메세지를 생성합니다.");

            ResourcesManager.SpawnSlainMessage(this.OnDespawnSlainMessage);
        }

        private void OnDespawnSlainMessage()
        {
            VProfile profile = GameApp.GetSelectedProfile();

            // Returns after the first rune that is not yet in the owner's ProfileInfo.Rune, so at
            // most one rune is granted per kill; with runes {A, B} and A owned, B is added and its
            // message spawned, while with both owned the equipment step runs at once.
            var runes = JsonDataManager.GetRuneNames(Owner.Name, profile.Difficulty);
            for (int i = 0; i < runes.Length; i++)
            {
                if (!this.Owner.ProfileInfo.Rune.Contains(runes[i]))
                {
                    this.Owner.ProfileInfo.Rune.Add(runes[i]);
                    ResourcesManager.SpawnRuneMessage(runes[i], this.OnDespawnRuneMessage);

                    return;
                }
            }

            this.OnDespawnRuneMessage();
        }

        private void OnDespawnRuneMessage()
        {
            VProfile profile = GameApp.GetSelectedProfile();

            // The item is created at Rare grade at the profile's item level for the current
            // difficulty, then upgraded with the runeword of the picked equipment name.
            int tier = this.PickLegendaryEquipmentTier();
            int itemLevel = profile.GetItemLevelByCurrentDifficulty();
            ItemNames legendaryEquipmentName = this.PickLegendaryEquipment(tier);
            var item = VItemGenerator.CreateEquipment(legendaryEquipmentName, itemLevel, GradeNames.Rare);
            item.UpgradeRuneword(legendaryEquipmentName);

            // When TryTakeItem returns false for the item name, the item is thrown on the ground
            // instead of being taken, and no crafting message is spawned.
            if (UIInventoryHandler.TryTakeItem(item.Name))
            {
                UIInventoryHandler.TakeItem(item);
                ResourcesManager.SpawnCraftingItemMessage(item);
            }
            else
            {
                UIInventoryHandler.ThrowGroundItem(item);
            }
        }

        /// <summary>
        /// 전설 장비를 드랍할 조각 티어를 픽업합니다.
        /// </summary>
        private int PickLegendaryEquipmentTier()
        {
            // Cumulative roll over tiers 3, 2, 1 in that order: each valid tier's chance is added
            // to the running total, and the first tier whose total exceeds the random value wins;
            // with chances 0.1, 0.3, 0.6 and a roll of 0.25, tier 3 fails (0.25 ≥ 0.1) and tier 2
            // wins (0.25 < 0.4).
            var chances = 0f;

            float random = TSRandomEx.GetFloatValue();

            for (int i = 3; i > 0; i--)
            {
                DropLegendaryData data = JsonDataManager.FindDropLegendaryDataClone(i);
                if (!data.IsValid())
                {
                    Log.Error("{0} 티어 전설 장비를 드랍할 수 없습니다. 해당 티어의 전설 장비 드랍 데이터가 설정되지 않았습니다.", i.ToSelectString());
                    // A tier without valid drop data is logged and adds nothing to the total, so
                    // the tiers after it must cover the roll on their own.
                    continue;
                }
                chances += data.Chance;

                if (random < chances)
                {
                    Log.Info(LogTags.ItemDrop, "{0} 티어 전설 장비를 드랍합니다. 확률:{1}, 무작위 수:{2}/{3}",
                        i.ToSelectString(),
                        data.Chance.GetPercentString(),
                        random.GetPercentString(),
                        chances.GetPercentString());

                    return i;
                }

                Log.Warning(LogTags.ItemDrop, "{0} 티어 전설 장비를 드랍할 수 없습니다. 확률:{1}, 무작위 수:{2}/{3}",
                    i.ToSelectString(),
                    data.Chance.GetPercentString(),
                    random.GetPercentString(),
                    chances.GetPercentString());
            }

            // Reached when the roll is not below the sum of all valid chances or no tier had valid
            // data; tier 1 is then used.
            return 1;
        }

        /// <summary>
        /// 드랍할 전설 장비를 픽업합니다.
        /// </summary>
        private ItemNames PickLegendaryEquipment(int tier)
        {
            // Candidates depend on the owner's character class and the rolled tier; the index
            // comes from TSRandomEx.Range over the array length.
            var candidates = JsonDataManager.GetLegendaryEquipments(this.Owner.CharacterInfo.Class, tier);
            if (candidates.IsValidArray())
            {
                var candidateIndex = TSRandomEx.Range(0, candidates.Length);
                Log.Info(LogTags.ItemDrop, "{0} 티어 전설 장비({1}) 후보를 선정합니다.", tier.ToSelectString(), candidates[candidateIndex].ToLogString());
                return candidates[candidateIndex];
            }

            // ItemNames.None is returned when there are no candidates, and OnDespawnRuneMessage
            // passes it on to CreateEquipment unchanged.
            return ItemNames.None;
        }
    }
}
