/*
 * One pony entry read from the Ponies JSON; the IDs are stored as text and converted to typed IDs
 * each time they are read.
 */
using System;

namespace PocketPonies
{
    [Serializable]
    public class PocketPonyData
    {
        public string Id;
        public string Diorama;
        public string MysteryBox;
        public bool IsClassic;
        public bool IsAvailable;
        public bool IsUpsellExcluded;

        public ePocketPonyId PonyId => (ePocketPonyId)Id;
    }
}
