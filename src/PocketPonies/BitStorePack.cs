/*
 * Store pack for bits; AreOnSale is true when any loaded bit pack is flagged as on sale.
 */
using System;

namespace PocketPonies
{
    [Serializable]
    public class BitStorePack : StorePack
    {
        public static bool AreOnSale => Singleton<StorePacks>.Instance.BitPacks.Exists(pack => pack.IsOnSale);
    }
}
