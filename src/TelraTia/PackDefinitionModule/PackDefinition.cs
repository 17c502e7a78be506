using System.Collections.Generic;
using UnityEngine;

namespace TelraTia.PackDefinitionModule
{
    /// <summary>
    /// What each store pack holds, from Resources/Packs.
    /// </summary>
    public class PackDefinition
    {
        public List<Pack> Packs;

        public PackDefinition()
        {
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("Packs").text, this);
        }

        public Pack GetPack(string name)
        {
            return Packs.Find(pack => pack.Name == name);
        }

        /// <summary>
        /// Only bundles (packs of several items) hold an item, unless single-item packs are asked for too.
        /// </summary>
        public Pack GetPackForItem(string itemId, bool includeSingleItemPacks)
        {
            return Packs.Find(pack => pack.Items.Contains(itemId) && (includeSingleItemPacks || pack.Items.Count > 1));
        }
    }
}
