using System;
using System.Collections.Generic;

using BeldeRen;

namespace ObmeRix.Data
{
    /// <summary>
    /// The profile's money, one amount per CurrencyNames member keyed by its name string. A
    /// currency never held reads as 0.
    /// </summary>
    [Serializable]
    public class VCurrency
    {
        public Dictionary<string, int> Amounts = new Dictionary<string, int>();

        public void OnLoadGameData()
        {
            if (Amounts == null)
            {
                Amounts = new Dictionary<string, int>();
            }
        }

        public int Find(CurrencyNames currencyName)
        {
            if (Amounts.TryGetValue(currencyName.ToString(), out int amount))
            {
                return amount;
            }

            return 0;
        }

        /// <summary>
        /// True when the amount held covers the price. Nothing is spent; Use does that.
        /// </summary>
        public bool TryUse(CurrencyNames currencyName, int price)
        {
            return Find(currencyName) >= price;
        }

        /// <summary>
        /// Adds the amount, which may be negative, and never goes below 0.
        /// </summary>
        public void Add(CurrencyNames currencyName, int amount)
        {
            if (currencyName == CurrencyNames.None)
            {
                return;
            }

            int current = Find(currencyName);
            Amounts[currencyName.ToString()] = Math.Max(0, current + amount);

            Log.Info(LogTags.Currency, "[GameData] 재화({0})를 얻습니다. {1} → {2}", currencyName, current, Find(currencyName));
            GlobalEvent<CurrencyNames>.Send(GlobalEventType.CURRENCY_ERANED, currencyName);
        }

        /// <summary>
        /// Spends the price; callers check TryUse first. The amount never goes below 0.
        /// </summary>
        public void Use(CurrencyNames currencyName, int price)
        {
            if (currencyName == CurrencyNames.None)
            {
                return;
            }

            int current = Find(currencyName);
            Amounts[currencyName.ToString()] = Math.Max(0, current - price);

            Log.Info(LogTags.Currency, "[GameData] 재화({0})를 사용합니다. {1} → {2}", currencyName, current, Find(currencyName));
            GlobalEvent<CurrencyNames>.Send(GlobalEventType.CURRENCY_PAYED, currencyName);
        }
    }
}
