/*
 * Grants bits or gems through the currency manager, then shows the new saved balance in its text.
 */
using UnityEngine;

namespace PocketPonies
{
    public class CurrencyUIController : MonoBehaviour
    {
        [SerializeField] private TextMesh m_AmountText;

        public void GiveCurrencyNoParticles(PocketPonyCurrencyManager.eCurrencyLocation location, int amount, bool isBits)
        {
            // The manager type chosen here is what PocketPonyCurrencyManager matches to pick which
            // balance changes.
            Singleton<PocketPonyCurrencyManager>.Instance.GiveFunds(location, amount, isBits ? typeof(BitCurrencyManager) : typeof(GemCurrencyManager));
            m_AmountText.text = (isBits ? BitCurrencyManager.Balance : GemCurrencyManager.Balance).ToString();
        }
    }
}
