/*
 * Returns a new progression object on each call; the state it reads lives in saved data.
 */
namespace PocketPonies
{
    public class PocketPonyProgressionManager
    {
        public PocketPonyProgression GetPonyProgression(ePocketPonyId ponyId)
        {
            return new PocketPonyProgression(ponyId);
        }
    }
}
