/*
 * Formats quest titles, marks quests as collected and switches a progress banner on or off.
 */
using PocketPonies.Utilities;
using UnityEngine;

namespace PocketPonies.QuestSystem
{
    public class QuestManager : SingletonComponent<QuestManager>
    {
        [SerializeField] private GameObject m_ProgressBanner;

        public string GetTitleText(Quest quest)
        {
            // The localized title is a format string whose {0} is the requirement, e.g. "Collect
            // {0}" with 5 gives "Collect 5".
            return string.Format(LocalizationManager.Instance.GetLocalizedString(quest.Title), quest.TotalRequirement);
        }

        public void CollectQuest(Quest quest, bool unlockPonyReward)
        {
            // The quest is marked collected first; a pony is unlocked only when asked for, for an
            // event quest that names a pony.
            quest.IsCollected = true;
            EventQuest eventQuest = quest as EventQuest;
            if (unlockPonyReward && eventQuest != null && eventQuest.PonyReward != null)
                StoreUtilities.UnlockPony(eventQuest.PonyReward);
        }

        public void ToggleProgressBanner(bool isOn)
        {
            m_ProgressBanner.SetActive(isOn);
        }
    }
}
