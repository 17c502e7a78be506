/*
 * Typed string id for dioramas. THEMED_DIORAMAS is filtered once at type initialization, but
 * DioramaOrderList starts empty and is filled only by Refresh, which must run again after the data
 * or unlock state changes.
 */
using System.Collections.Generic;
using System.Linq;
using PocketPonies.Utilities;

namespace PocketPonies
{
    public class eSaddlebagDiorama : StringEnum<eSaddlebagDiorama>
    {
        public static readonly List<eSaddlebagDiorama> THEMED_DIORAMAS = Singleton<PocketPonyDataManager>.Instance.Dioramas.Where(d => d.IsThemed).Select(d => d.DioramaId).ToList();
        public static readonly List<string> DioramaOrderList = new List<string>();

        private eSaddlebagDiorama(string value) : base(value)
        {
        }

        public static explicit operator eSaddlebagDiorama(string value) => new eSaddlebagDiorama(value);

        public static void Refresh()
        {
            PocketPonyDataManager data = Singleton<PocketPonyDataManager>.Instance;
            // Cleared first so repeated calls rebuild the list instead of appending duplicates.
            DioramaOrderList.Clear();
            // Every unthemed diorama is kept, a themed one only when at least one of its ponies is
            // unlocked, in data order.
            DioramaOrderList.AddRange(data.Dioramas.Where(d => !d.IsThemed || data.GetPoniesFromDiorama(d.DioramaId).Exists(StoreUtilities.IsPonyUnlocked)).Select(d => d.Id));
        }
    }
}
