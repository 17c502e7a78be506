/*
 * Loads pack records from the Packs text resource on construction and finds them by name or by a
 * contained item, returning the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TelraTia.PackDefinitionModule
{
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

        public Pack GetPackForItem(string itemId, bool includeSingleItemPacks)
        {
            // With includeSingleItemPacks false, packs holding only one item are skipped, so the
            // first bundle containing the item is returned.
            return Packs.Find(pack => pack.Items.Contains(itemId) && (includeSingleItemPacks || pack.Items.Count > 1));
        }
    }
}
