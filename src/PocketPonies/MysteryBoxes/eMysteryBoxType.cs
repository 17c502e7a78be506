/*
 * Box types; their names are compared with the MysteryBox text of each pony entry.
 */
namespace PocketPonies.MysteryBoxes
{
    public enum eMysteryBoxType
    {
        STANDARD,
        PREMIUM
    }
}
