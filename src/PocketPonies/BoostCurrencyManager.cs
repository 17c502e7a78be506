/*
 * Saves one balance per boost type under "Boost_" plus the type name, and grants the boosts of one
 * type that a pack holds.
 */
using TelraTia.PackDefinitionModule;

namespace PocketPonies
{
    public static class BoostCurrencyManager
    {
        public static int GetBalance(eBoostType boostType) => SaveManager.Instance.Load("Boost_" + boostType, 0);

        public static void GiveFunds(PocketPonyCurrencyManager.eCurrencyLocation location, string productId, eBoostType boostType)
        {
            Pack pack = Singleton<PackDefinition>.Instance.GetPack(productId);
            if (pack != null)
                SaveManager.Instance.Save("Boost_" + boostType, GetBalance(boostType) + pack.Boosts[(int)boostType]);
        }
    }
}
