/*
 * Quest definition read from JSON, with its progress and collection state kept in saved data under
 * the quest ID. IsEarned compares saved progress with the requirement, e.g. 3 of 5 is not yet
 * earned, 5 of 5 is.
 */
using System;

namespace PocketPonies.QuestSystem
{
    /// <summary>
    /// RewardCurrency names the reward's currency manager, such as "BitCurrencyManager"; progress and collection are saved.
    /// </summary>
    [Serializable]
    public class Quest
    {
        public string Id;
        public string Title;
        public string GoalIconName;
        public int TotalRequirement;
        public int RewardAmount;
        public string RewardCurrency;

        /// <summary>
        /// Progress is read from "&lt;Id&gt;_Progress" and defaults to 0.
        /// </summary>
        public int CurrentTotal => SaveManager.Instance.Load(Id + "_Progress", 0);
        public bool IsEarned => CurrentTotal >= TotalRequirement;
        /// <summary>
        /// Looks the name up in the PocketPonies namespace, e.g. "GemCurrencyManager" gives
        /// PocketPonies.GemCurrencyManager; an unknown name gives null.
        /// </summary>
        public Type RewardType => Type.GetType(typeof(PocketPonyCurrencyManager).Namespace + "." + RewardCurrency);

        public bool IsCollected
        {
            get => SaveManager.Instance.Load(Id + "_Collected", false);
            set => SaveManager.Instance.Save(Id + "_Collected", value);
        }
    }
}
