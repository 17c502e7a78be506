/*
 * Store pack for mystery boxes; AreOnSale is true when any loaded box pack is on sale.
 */
using System;

namespace PocketPonies.MysteryBoxes
{
    [Serializable]
    public class MysteryBoxStorePack : StorePack
    {
        public static bool AreOnSale => Singleton<StorePacks>.Instance.MysteryBoxPacks.Exists(pack => pack.IsOnSale);
    }
}
