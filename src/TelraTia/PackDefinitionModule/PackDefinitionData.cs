/*
 * Appends the pony ids in a named pack to the caller's list, keeping pack order and skipping items
 * that are not known ponies; an unknown pack name throws.
 */
using System.Collections.Generic;
using System.Linq;
using PocketPonies;

namespace TelraTia.PackDefinitionModule
{
    public static class PackDefinitionData
    {
        public static void GetPonyPackContents(string packName, ref List<ePocketPonyId> ponyPack)
        {
            ponyPack.AddRange(Singleton<PackDefinition>.Instance.GetPack(packName).Items.Select(item => (ePocketPonyId)item).Where(ePocketPonyId.ALL.Contains));
        }
    }
}
