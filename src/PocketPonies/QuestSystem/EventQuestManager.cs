using System.Collections.Generic;
using UnityEngine;

namespace PocketPonies.QuestSystem
{
    /// <summary>
    /// The event quests from Resources/EventQuests; the active one is the first not collected.
    /// </summary>
    public class EventQuestManager : SingletonComponent<EventQuestManager>
    {
        public List<EventQuest> EventQuests;

        public EventQuest ActiveQuest => EventQuests.Find(quest => !quest.IsCollected);

        private void Awake()
        {
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("EventQuests").text, this);
        }
    }
}
