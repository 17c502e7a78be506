/*
 * A quest that may also unlock a pony; a missing or empty Pony gives a null PonyReward.
 */
using System;

namespace PocketPonies.QuestSystem
{
    [Serializable]
    public class EventQuest : Quest
    {
        public string Pony;

        public ePocketPonyId PonyReward => string.IsNullOrEmpty(Pony) ? null : (ePocketPonyId)Pony;
    }
}
