/*
 * Store pack for boosts; AreOnSale is true when any loaded boost pack is on sale.
 */
using System;

namespace PocketPonies
{
    [Serializable]
    public class BoostStorePack : StorePack
    {
        public static bool AreOnSale => Singleton<StorePacks>.Instance.BoostPacks.Exists(pack => pack.IsOnSale);
    }
}
