/*
 * Timed event read from JSON; the type and the start and end times are kept as text and parsed
 * again on every read.
 */
using System;
using System.Globalization;

namespace PocketPonies.ThemedEvent
{
    [Serializable]
    public class TimedEvent
    {
        public string Id;
        public string Type;
        public string Start;
        public string End;

        public eTimedEvent EventType => (eTimedEvent)Type;
        public DateTime StartDate => Parse(Start);
        public DateTime EndDate => Parse(End);

        private static DateTime Parse(string date)
        {
            // Parses with the invariant culture; a time without an offset is taken as UTC, and one
            // with an offset is converted to UTC.
            return DateTime.Parse(date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }
    }
}
