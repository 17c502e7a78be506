/*
 * Reads and writes one pony's progress straight from saved data under keys built from its ID, such
 * as "<id>_Level". Nothing is held in the object, so separate instances for the same pony read and
 * write the same keys.
 */
namespace PocketPonies
{
    public class PocketPonyProgression
    {
        private readonly string m_PonyId;

        public PocketPonyProgression(ePocketPonyId ponyId)
        {
            m_PonyId = (string)ponyId;
        }

        public int Level
        {
            // Level defaults to 1, Fatigue to 0 and ForceFatigue to false when nothing is saved.
            get => SaveManager.Instance.Load(m_PonyId + "_Level", 1);
            set => SaveManager.Instance.Save(m_PonyId + "_Level", value);
        }

        public int Fatigue
        {
            get => SaveManager.Instance.Load(m_PonyId + "_Fatigue", 0);
            set => SaveManager.Instance.Save(m_PonyId + "_Fatigue", value);
        }

        public bool ForceFatigue
        {
            get => SaveManager.Instance.Load(m_PonyId + "_ForceFatigue", false);
            set => SaveManager.Instance.Save(m_PonyId + "_ForceFatigue", value);
        }

        /// <summary>
        /// Only a positive saved Fatigue counts here; ForceFatigue is not checked.
        /// </summary>
        public bool IsFatigued => Fatigue > 0;

        public void ResetFatigue()
        {
            Fatigue = 0;
        }
    }
}
