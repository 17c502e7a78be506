/*
 * Typed string id for ponies. Its four static lists are filtered from the pony data manager
 * singleton once, when this type is initialized, keep that data's order and don't follow later
 * data changes. The conversion operator accepts any string, whether or not a pony record has it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PocketPonies
{
    public class ePocketPonyId : StringEnum<ePocketPonyId>
    {
        public static readonly List<ePocketPonyId> ALL = Ponies(pony => true);
        public static readonly List<ePocketPonyId> ALL_CLASSIC = Ponies(pony => pony.IsClassic);
        public static readonly List<ePocketPonyId> ALL_AVAILABLE = Ponies(pony => pony.IsAvailable);
        public static readonly List<ePocketPonyId> UpsellExclusionList = Ponies(pony => pony.IsUpsellExcluded);

        private ePocketPonyId(string value) : base(value)
        {
        }

        public static explicit operator ePocketPonyId(string value) => new ePocketPonyId(value);

        private static List<ePocketPonyId> Ponies(Func<PocketPonyData, bool> filter)
        {
            return Singleton<PocketPonyDataManager>.Instance.Ponies.Where(filter).Select(pony => pony.PonyId).ToList();
        }
    }
}
