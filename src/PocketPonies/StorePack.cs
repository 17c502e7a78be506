/*
 * Store pack entries and the three pack lists read from the StorePacks resource when StorePacks is
 * constructed.
 */
using System;
using System.Collections.Generic;
using PocketPonies.MysteryBoxes;
using UnityEngine;

namespace PocketPonies
{
    [Serializable]
    public class StorePack
    {
        public string Id;
        public bool IsOnSale;
    }

    public class StorePacks
    {
        public List<BitStorePack> BitPacks;
        public List<BoostStorePack> BoostPacks;
        public List<MysteryBoxStorePack> MysteryBoxPacks;

        public StorePacks()
        {
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("StorePacks").text, this);
        }
    }
}
