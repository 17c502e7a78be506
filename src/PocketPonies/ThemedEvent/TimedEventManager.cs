/*
 * Loads timed events from the TimedEvents resource, finds the event of a type that is running now,
 * and watches for events whose end has passed. The watch re-queues itself through DelayCall every
 * frame and fires TimedEventComplete once per ended event.
 */
using System.Collections.Generic;
using PocketPonies.Utilities;
using UnityEngine;

namespace PocketPonies.ThemedEvent
{
    public class TimedEventManager
    {
        public List<TimedEvent> Events;

        private readonly List<TimedEvent> m_CompletedEvents = new List<TimedEvent>();

        public TimedEventManager()
        {
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("TimedEvents").text, this);
            // The first check runs during construction, so events that are already over fire
            // straight away, before any listener registered later can hear them.
            CheckForCompletedEvents();
        }

        public TimedEvent GetActiveEventOfType(eTimedEvent type)
        {
            // The start is inclusive and the end exclusive; when several events match, the first
            // in list order wins.
            return Events.Find(e => e.EventType == type && e.StartDate <= TimeUtilities.CurrentTime && TimeUtilities.CurrentTime < e.EndDate);
        }

        private void CheckForCompletedEvents()
        {
            foreach (TimedEvent timedEvent in Events.FindAll(e => !m_CompletedEvents.Contains(e) && e.EndDate <= TimeUtilities.CurrentTime))
            {
                m_CompletedEvents.Add(timedEvent);
                // Listeners get this manager as the sender and the event type inside the argument
                // array.
                GameEvents.Fire(GameEvent.TimedEventComplete, this, timedEvent.EventType);
            }

            // Re-queuing through DelayCall makes the check run about once per frame for as long as
            // DelayCall keeps updating.
            DelayCall.ByOneFrame(CheckForCompletedEvents);
        }
    }
}
