/*
 * Tracks a character's single equipped healing potion: its kind, current and maximum count,
 * remaining upgrade price, and a bonus on top of the data's maximum. The kind is stored twice, as
 * a NonSerialized enum and as its name string, so OnLoadGameData must rebuild the enum after
 * loading. Kind and capacity values are looked up in JsonDataManager's potion data whenever the
 * kind or bonus changes. Most changes send a POTION_EQUIPED or POTION_UNEQUIPED global event, and
 * changing the kind also saves the game.
 */
using System;
using ObmeRix.UserInterface;
using BeldeRen;
using UnityEngine;

namespace ObmeRix.Data
{
    [Serializable]
    public class VCharacterPotion
    {
        /// <summary>
        /// Remaining upgrade cost, set from the data's NextUpgradePrice; GetUpgradeRate compares it
        /// with that same data value.
        /// </summary>
        public int UpgradePotion1Price;

        /// <summary>
        /// Not serialized; every setter also writes Potion1NameString, from which OnLoadGameData
        /// restores this enum.
        /// </summary>
        [NonSerialized]
        public PotionNames Potion1Name; // 장착 물약
        public string Potion1NameString;

        public int Potion1Count; // 물약 개수
        public int Potion1MaxCount; // 물약 최대 개수

        /// <summary>
        /// Bonus capacity that SetPotionMaxCount adds to the data's MaxCount; it only changes
        /// through AddPotionMaxCount, RemovePotionMaxCount and ResetPotionCount.
        /// </summary>
        private int AdditionalPotionCount;

        /// <summary>
        /// Call after deserialization; until then Potion1Name holds the enum's default rather than
        /// the saved kind.
        /// </summary>
        public void OnLoadGameData()
        {
            TSEnumEx.ConvertTo<PotionNames>(ref this.Potion1Name, this.Potion1NameString, false);
        }

        public void Initialize()
        {
            // 기본 물약으로 설정합니다.
            this.SetDefaultPotionName();
        }

        /// <summary>
        /// Fills the potion to the data's MaxCount without AdditionalPotionCount. If the data
        /// lookup fails, count and price become 0 but Potion1MaxCount keeps its previous value.
        /// </summary>
        private void SetDefaultPotionName()
        {
            this.Potion1Name = PotionNames.CrackedHealingPotion;
            this.Potion1NameString = PotionNames.CrackedHealingPotion.ToString();

            PotionData potionData = JsonDataManager.FindPotionDataClone(this.Potion1Name);
            if (DataValidator.IsValid(potionData))
            {
                this.Potion1MaxCount = potionData.MaxCount;
                this.Potion1Count = potionData.MaxCount;
                this.UpgradePotion1Price = potionData.NextUpgradePrice;
            }
            else
            {
                this.Potion1Count = 0;
                this.UpgradePotion1Price = 0;
            }

            Log.Info(LogTags.Potion, "[GameData] 기본 회복 물약({0})을 설정합니다. 소지 개수:{1}, 남은 강화 비용:{2}",
                this.Potion1Name.ToLogString(), this.Potion1Count, this.UpgradePotion1Price);
        }

        /// <summary>
        /// Also true when both values are 0, for example after a failed data lookup.
        /// </summary>
        public bool CheckFullPotion1()
        {
            if (this.Potion1MaxCount <= this.Potion1Count)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Does nothing, with no event or save, when the kind is unchanged. Choosing None only
        /// sends POTION_UNEQUIPED and leaves the counts as they were. Any other kind resets max,
        /// count and price from the data without AdditionalPotionCount. UpgradePotion1 therefore
        /// calls SetPotionMaxCount afterwards.
        /// </summary>
        public void SetPotion1Name(PotionNames newPotionName)
        {
            if (this.Potion1Name != newPotionName)
            {
                this.Potion1Name = newPotionName;
                this.Potion1NameString = newPotionName.ToString();
                if (newPotionName == PotionNames.None)
                {
                    GlobalEvent<PotionNames>.Send(GlobalEventType.POTION_UNEQUIPED, this.Potion1Name);
                }
                else
                {
                    PotionData potionData = JsonDataManager.FindPotionDataClone(this.Potion1Name);
                    if (DataValidator.IsValid(potionData))
                    {
                        this.Potion1MaxCount = potionData.MaxCount;
                        this.Potion1Count = potionData.MaxCount;
                        this.UpgradePotion1Price = potionData.NextUpgradePrice;
                    }
                    else
                    {
                        this.Potion1Count = 0;
                        this.UpgradePotion1Price = 0;
                    }

                    GlobalEvent<PotionNames>.Send(GlobalEventType.POTION_EQUIPED, this.Potion1Name);
                }

                Log.Info(LogTags.Potion, "[GameData] 회복 물약({0})을 설정합니다. 소지 개수:{1}, 남은 강화 비용:{2}", this.Potion1Name.ToLogString(), this.Potion1Count, this.UpgradePotion1Price);

                GameApp.Instance.SaveGameData();
            }
        }

        /// <summary>
        /// Clamps at the maximum. With count 3, max 5 and addCount 4, Min(7, 5) gives 5. When the
        /// clamped result equals the current count, nothing is logged or sent.
        /// </summary>
        public void AddPotion1Count(int addCount = 1)
        {
            var retCount = Mathf.Min(this.Potion1Count + addCount, this.Potion1MaxCount);
            if (this.Potion1Count != retCount)
            {
                Log.Info(LogTags.Potion, "[GameData] 물약을 {0}개 획득합니다. {1}→{2}/{3}",
                  addCount, this.Potion1Count, retCount, this.Potion1MaxCount);
                this.Potion1Count = retCount;

                GlobalEvent<PotionNames>.Send(GlobalEventType.POTION_EQUIPED, this.Potion1Name);
            }
        }

        /// <summary>
        /// Only acts below the maximum, so a full potion sends no event.
        /// </summary>
        public void FillUpPotion1()
        {
            if (this.Potion1Count < this.Potion1MaxCount)
            {
                this.Potion1Count = this.Potion1MaxCount;
                Log.Info(LogTags.Potion, "[GameData] 물약({0})을 가득 채웁니다.", this.Potion1Name.ToLogString(), this.Potion1MaxCount);

                GlobalEvent<PotionNames>.Send(GlobalEventType.POTION_EQUIPED, this.Potion1Name);
            }
        }

        /// <summary>
        /// The level is the integer value of the potion enum, so enum order defines level order.
        /// </summary>
        public int GetLevel()
        {
            return this.Potion1Name.ToInt();
        }

        /// <summary>
        /// Progress is 1 minus the remaining price over the full price. With 300 left of 1000, the
        /// result is 0.7. At the highest potion it is always 1.
        /// </summary>
        public float GetUpgradeRate()
        {
            if (this.TryUpgradePotion())
            {
                PotionData potionData = JsonDataManager.FindPotionDataClone(this.Potion1Name);

                return 1.0f - this.UpgradePotion1Price.SafeDivide(potionData.NextUpgradePrice, 0f);
            }
            else
            {
                return 1f;
            }
        }

        /// <summary>
        /// Decrements without a lower bound or event; the FullPotions cheat setting leaves the
        /// count untouched.
        /// </summary>
        public void UsePotion1Count()
        {
            if (!Singleton<Setting.GameSetting>.Instance.Cheat.FullPotions)
            {
                this.Potion1Count--;
            }
        }

        /// <summary>
        /// Max is the data's MaxCount plus the bonus, for example 3 + 2 = 5. Potion1Count is not
        /// adjusted, so lowering the bonus can leave the count above the new max. A failed lookup
        /// keeps the old max.
        /// </summary>
        public void SetPotionMaxCount()
        {
            var potionData = JsonDataManager.FindPotionDataClone(this.Potion1Name);
            if (DataValidator.IsValid(potionData))
            {
                this.Potion1MaxCount = potionData.MaxCount + this.AdditionalPotionCount;
                Log.Info(LogTags.Potion, "[GameData] 물약({0})의 최대 개수({1} = {2} + {3})를 설정합니다.",
                    this.Potion1Name.ToLogString(),
                    this.Potion1MaxCount, potionData.MaxCount, this.AdditionalPotionCount);
            }
        }

        /// <summary>
        /// The bonus accumulates across calls. The max is recomputed right away, but the current
        /// count is not topped up.
        /// </summary>
        public void AddPotionMaxCount(int additionalCount)
        {
            this.AdditionalPotionCount += additionalCount;
            Log.Info(LogTags.Potion, "[GameData] 물약({0})의 용량({1})을 추가합니다. 최대 용량: {2}",
                this.Potion1Name.ToLogString(),
                additionalCount,
                this.AdditionalPotionCount);
            this.SetPotionMaxCount();
            GlobalEvent<PotionNames>.Send(GlobalEventType.POTION_EQUIPED, this.Potion1Name);
        }

        /// <summary>
        /// Mirror of AddPotionMaxCount; the bonus can go below zero if more is removed than was
        /// added.
        /// </summary>
        public void RemovePotionMaxCount(int additionalCount)
        {
            this.AdditionalPotionCount -= additionalCount;

            Log.Info(LogTags.Potion, "[GameData] 물약({0})의 용량({1})을 삭제합니다. 최대 용량: {2}",
                this.Potion1Name.ToLogString(),
                -additionalCount,
                this.AdditionalPotionCount);

            this.SetPotionMaxCount();
            GlobalEvent<PotionNames>.Send(GlobalEventType.POTION_EQUIPED, this.Potion1Name);
        }

        /// <summary>
        /// Order matters: the bonus is zeroed and the max recomputed before filling, so the count
        /// ends at the data's plain MaxCount.
        /// </summary>
        public void ResetPotionCount()
        {
            this.AdditionalPotionCount = 0;
            this.SetPotionMaxCount();
            this.FillUpPotion1();
        }

        /// <summary>
        /// The next kind is the enum value one higher. SetPotion1Name fills to the data max and
        /// saves. SetPotionMaxCount then re-adds the bonus, and FillUpPotion1 tops the count up to
        /// that larger max.
        /// </summary>
        public void UpgradePotion1()
        {
            if (this.TryUpgradePotion())
            {
                PotionNames nextPotionName = TSEnumEx.GetName<PotionNames>(this.Potion1Name.ToInt() + 1);
                this.SetPotion1Name(nextPotionName);
                this.SetPotionMaxCount();
                this.FillUpPotion1();
                UIManager.Instance.SpawnEventMessage(EventMessageNames.UpgradePotion, this.Potion1Name.GetString());
            }
        }

        /// <summary>
        /// Has no side effects; it only reports whether the current kind is not yet the highest
        /// potion.
        /// </summary>
        public bool TryUpgradePotion()
        {
            if (this.Potion1Name.IsHigherPotion())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds an instance already set to the default potion and filled.
        /// </summary>
        public static VCharacterPotion CreateDefault()
        {
            VCharacterPotion newPotion = new VCharacterPotion();
            newPotion.Initialize();

            return newPotion;
        }
    }
}
