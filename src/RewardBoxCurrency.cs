/*
 * Represents one currency candidate, such as gold, magic stone or a ruby key, offered by a reward
 * chest. Setup stores the slot index and currency, sets the icon and computes Value. Select and
 * Deselect open and close a details popup showing that value, and TakeItem adds Value to the
 * profile's currency of the same name.
 */
using UnityEngine;

using ObmeRix.UserInterface;
using BeldeRen;
using ObmeRix.Data;
using ObmeRix.Data.Game;

namespace ObmeRix
{
    public class RewardBoxCurrency : RewardBoxItem
    {
        private UIIngameRewardDefaultDetails _details;

        public int Value { get; set; }

        public override void Select()
        {
            base.Select();
            SpawnDetails();
        }

        public override void Deselect()
        {
            base.Deselect();
            DespawnDetails();
        }

        public void Setup(int index, CurrencyNames currencyName)
        {
            Index = index;
            CurrencyName = currencyName;

            SetIcon();
            SetValue();
        }

        private void SetIcon()
        {
            if (Renderer == null)
            {
                return;
            }

            string spriteName = TSSpriteEx.GetSpriteName(CurrencyName);
            Renderer.TrySetSprite(spriteName);
        }

        private void SetValue()
        {
            // Nothing is computed without a selected character. Gold and magic stone need both
            // drop tables to be found, or Value is left unchanged. Currencies other than these and
            // RubyKey also leave it unchanged.
            if (GameApp.GetSelectedCharacter() != null)
            {
                switch (CurrencyName)
                {
                    case CurrencyNames.Gold:
                    case CurrencyNames.MagicStone:
                        {
                            DropCurrencyData dropCurrency = JsonDataManager.FindDropCurrencyDataClone(GetTreasureClass());
                            DropItemData dropItem = JsonDataManager.FindItemDropDataClone(DropSpawnerNames.RewardBox);
                            if (DataValidator.IsValid(dropCurrency) && DataValidator.IsValid(dropItem))
                            {
                                int value = 0;
                                float multiplier = 1;
                                if (CurrencyName == CurrencyNames.Gold)
                                {
                                    // Draws a base amount with MaxGold + 1 passed as the upper
                                    // bound, then adds the player's GoldDropChance stat to the
                                    // table multiplier when a player exists.
                                    value = TSRandomEx.Range(dropCurrency.MinGold, dropCurrency.MaxGold + 1);
                                    multiplier = dropItem.GetMultiplier(ItemDropTypes.Gold);

                                    PlayerCharacter player = CharacterManager.Instance.Player;
                                    if (player != null)
                                    {
                                        multiplier += player.Stat.FindValue(StatNames.GoldDropChance);
                                    }
                                }
                                else if (CurrencyName == CurrencyNames.MagicStone)
                                {
                                    value = TSRandomEx.Range(dropCurrency.MinMagicStone, dropCurrency.MaxMagicStone + 1);
                                    // Magic stone uses only the table multiplier, with no player
                                    // stat added.
                                    multiplier = dropItem.GetMultiplier(ItemDropTypes.MagicStone);
                                }

                                // Example: a base of 37 with multiplier 1.0 + 0.25 gives 46.25,
                                // which rounds to 46.
                                Value = Mathf.RoundToInt(value * multiplier);
                                return;
                            }
                        }
                        break;
                    case CurrencyNames.RubyKey:
                        {
                            // A ruby key reward is always a single key.
                            Value = 1;
                        }
                        break;
                }
            }
        }

        public override void TakeItem()
        {
            // Grants whatever SetValue last produced.
            ProfileInfo.Currency.Add(CurrencyName, Value);
        }

        private void SpawnDetails()
        {
            _details = UIManager.Instance.DetailsManager.SpawnIngameDetails(UIDetailsNames.IngameRewardDefault, UIDetailPoint) as UIIngameRewardDefaultDetails;
            if (_details != null)
            {
                // The popup shows the same Value that TakeItem will grant.
                _details.SetupCurrency(CurrencyName, Value);
            }
        }

        protected void DespawnDetails()
        {
            if (_details != null)
            {
                // Closing the popup and dropping the reference makes a second Deselect a no-op.
                _details.CloseWithFailure();
                _details = null;
            }
        }

        /// <summary>
        /// Reads the treasure class of the current area to choose the currency drop table, falling
        /// back to 1 when there is no selected profile or the area is not found.
        /// </summary>
        private int GetTreasureClass()
        {
            VProfile profile = GameApp.GetSelectedProfile();
            if (profile != null)
            {
                AreaAsset area = ScriptableDataManager.FindArea(profile.Stage.CurrentAreaName);
                if (area != null)
                {
                    return area.Data.TreasureClass;
                }
            }
            return 1;
        }
    }
}
