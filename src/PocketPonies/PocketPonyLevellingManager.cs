/*
 * Raises by one the saved level of every pony in a diorama, e.g. from the default 1 to 2 for a
 * pony never levelled before.
 */
namespace PocketPonies
{
    public class PocketPonyLevellingManager
    {
        public void GiveCompletedDioramaPonyRewards(eSaddlebagDiorama diorama)
        {
            foreach (ePocketPonyId ponyId in Singleton<PocketPonyDataManager>.Instance.GetPoniesFromDiorama(diorama))
                Singleton<PocketPonyProgressionManager>.Instance.GetPonyProgression(ponyId).Level++;
        }
    }
}
