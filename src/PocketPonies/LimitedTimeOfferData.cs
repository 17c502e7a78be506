/*
 * One offer entry read from JSON: a bundle ID with its bit and gem amounts.
 */
using System;

namespace PocketPonies
{
    [Serializable]
    public class LimitedTimeOfferData
    {
        public string BundleID;
        public int BitAmount;
        public int GemAmount;
    }
}
