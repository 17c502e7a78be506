/*
 * Loads offers from the LimitedTimeOffers resource and hides every one of them once a purchase has
 * been saved.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PocketPonies
{
    public class LimitedTimeOfferManager
    {
        private const string PURCHASED_KEY = "LimitedTimeOfferPurchased";

        public List<LimitedTimeOfferData> Offers;

        public LimitedTimeOfferManager()
        {
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("LimitedTimeOffers").text, this);
        }

        /// <summary>
        /// After OnLimitedTimeOfferPurchase this returns an empty list on every read, including in
        /// later runs, since the flag is saved; Offers itself stays filled.
        /// </summary>
        public List<LimitedTimeOfferData> LimitedTimeOffers => SaveManager.Instance.Load(PURCHASED_KEY, false) ? new List<LimitedTimeOfferData>() : Offers;

        public void OnLimitedTimeOfferPurchase()
        {
            SaveManager.Instance.Save(PURCHASED_KEY, true);
        }
    }
}
