using TelraTia.PackDefinitionModule;

namespace PocketPonies
{
    public static class GemCurrencyManager
    {
        private const string BALANCE_KEY = "Gems";

        public static int Balance => SaveManager.Instance.Load(BALANCE_KEY, 0);

        public static void GiveFunds(PocketPonyCurrencyManager.eCurrencyLocation location, int amount)
        {
            // This reads and then writes the saved "Gems" value. Negative amounts subtract with no
            // lower bound, and int overflow wraps.
            SaveManager.Instance.Save(BALANCE_KEY, Balance + amount);
        }

        public static int GetPackAmountCost(string productId)
        {
            Pack pack = Singleton<PackDefinition>.Instance.GetPack(productId);
            // An unknown product costs 0.
            return pack != null ? pack.Gems : 0;
        }
    }
}
