/*
 * Loads the event quests from the EventQuests resource in Awake; the active quest is the first one
 * in list order not yet collected, or null when all are.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PocketPonies.QuestSystem
{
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
