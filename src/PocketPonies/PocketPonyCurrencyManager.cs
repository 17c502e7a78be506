/*
 * Sends a grant to the bit or gem balance according to the manager type passed in; any other type
 * changes nothing.
 */
using System;

namespace PocketPonies
{
    public class PocketPonyCurrencyManager
    {
        /// <summary>
        /// Where a grant comes from; it is passed on to the currency managers.
        /// </summary>
        public enum eCurrencyLocation
        {
            STORE,
            DioramaReward,
            ThemedEventQuestReward
        }

        public void GiveFunds(eCurrencyLocation location, int amount, Type currencyType)
        {
            if (currencyType == typeof(BitCurrencyManager))
                BitCurrencyManager.GiveFunds(location, amount);
            else if (currencyType == typeof(GemCurrencyManager))
                GemCurrencyManager.GiveFunds(location, amount);
        }
    }
}
