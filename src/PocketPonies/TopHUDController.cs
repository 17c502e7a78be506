/*
 * Top HUD: showing it activates it, sets the back button's state and action, and refreshes the
 * pony count; it also exposes the bit and gem counters.
 */
using PocketPonies.Utilities;
using UnityEngine;

namespace PocketPonies
{
    public class TopHUDController : SingletonComponent<TopHUDController>
    {
        [SerializeField] private TopHUDBackButton m_BackButton;
        [SerializeField] private CurrencyUIController m_BitUIController;
        [SerializeField] private CurrencyUIController m_GemUIController;
        [SerializeField] private TextMesh m_PonyCountText;

        /// <summary>
        /// Exposed so other code can grant currency and refresh the matching counter.
        /// </summary>
        public CurrencyUIController BitUIController => m_BitUIController;
        public CurrencyUIController GemUIController => m_GemUIController;

        public void Show(bool animate, TopHUDBackButton.eState backButtonState, string backActionKey)
        {
            gameObject.SetActive(true);
            m_BackButton.SetState(backButtonState, backActionKey);
            UpdatePonyCount();
        }

        public void UpdatePonyCount()
        {
            // Shows unlocked ponies over all available ones, e.g. 12 unlocked out of 40 reads
            // "12/40".
            m_PonyCountText.text = StoreUtilities.GetUnlockedPonies().Count + "/" + ePocketPonyId.ALL_AVAILABLE.Count;
        }
    }
}
