/*
 * Picks the pony a mystery box will award: the first pony of that box type that isn't unlocked
 * yet, or the last one in the list when all are unlocked. A pick made after SetNextRewardAsRanking
 * is kept across calls until OnRewardGiven clears both the pick and the flag.
 */
using PocketPonies.Utilities;

namespace PocketPonies.MysteryBoxes.Probabilities
{
    public class MysteryBoxProbabilityManager
    {
        private const string COLLECTION_FTUX_KEY = "IsCollectionInFTUX";

        private PocketPonyData m_NextReward;
        private bool m_IsNextRewardRanked;

        public bool IsCollectionInFTUX => SaveManager.Instance.Load(COLLECTION_FTUX_KEY, false);

        public void SetNextRewardAsRanking()
        {
            m_IsNextRewardRanked = true;
        }

        public PocketPonyData GetNextReward(eMysteryBoxType boxType)
        {
            // Without the ranked flag the pick is worked out again on every call, so unlocking a
            // pony between calls changes it; with the flag, the first pick is reused even when a
            // different box type is asked for.
            if (m_NextReward == null || !m_IsNextRewardRanked)
            {
                var pool = Singleton<PocketPonyDataManager>.Instance.Ponies.FindAll(pony => pony.MysteryBox == boxType.ToString());
                // For ponies A, B and C with only A unlocked this gives B, and with all three
                // unlocked it gives C; an empty pool makes pool[-1] throw.
                m_NextReward = pool.Find(pony => !StoreUtilities.IsPonyUnlocked(pony.PonyId)) ?? pool[pool.Count - 1];
            }

            return m_NextReward;
        }

        public void OnRewardGiven(eMysteryBoxType boxType)
        {
            m_NextReward = null;
            m_IsNextRewardRanked = false;
        }
    }
}
