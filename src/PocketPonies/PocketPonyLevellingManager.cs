namespace PocketPonies
{
    public class PocketPonyLevellingManager
    {
        /// <summary>
        /// Each pony of a completed diorama goes up a level.
        /// </summary>
        public void GiveCompletedDioramaPonyRewards(eSaddlebagDiorama diorama)
        {
            foreach (ePocketPonyId ponyId in Singleton<PocketPonyDataManager>.Instance.GetPoniesFromDiorama(diorama))
                Singleton<PocketPonyProgressionManager>.Instance.GetPonyProgression(ponyId).Level++;
        }
    }
}
