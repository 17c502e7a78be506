using System;
using System.Collections.Generic;

namespace TelraTia.PackDefinitionModule
{
    /// <summary>
    /// Boosts holds the amount of each boost type, in the order of eBoostType.
    /// </summary>
    [Serializable]
    public class Pack
    {
        public string Name;
        public List<string> Items;
        public int Bits;
        public int Gems;
        public List<int> Boosts;
    }
}
