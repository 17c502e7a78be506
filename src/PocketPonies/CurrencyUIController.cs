using UnityEngine;

namespace PocketPonies
{
    /// <summary>
    /// The HUD's balance of bits or of gems.
    /// </summary>
    public class CurrencyUIController : MonoBehaviour
    {
        [SerializeField] private TextMesh m_AmountText;

        public void GiveCurrencyNoParticles(PocketPonyCurrencyManager.eCurrencyLocation location, int amount, bool isBits)
        {
            Singleton<PocketPonyCurrencyManager>.Instance.GiveFunds(location, amount, isBits ? typeof(BitCurrencyManager) : typeof(GemCurrencyManager));
            m_AmountText.text = (isBits ? BitCurrencyManager.Balance : GemCurrencyManager.Balance).ToString();
        }
    }
}
